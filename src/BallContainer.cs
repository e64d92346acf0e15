/*
 * Pools fifteen ball instances of one chosen prefab, plus a single shadow instance, behind a
 * lazily created single instance. Init builds the pool for a prefab and leaves it untouched when
 * called again with the same prefab. Use hands out free balls and remembers the last one, which
 * UseLastBall returns again. Release and Reset mark balls free, and since the shadow is never in
 * the list, neither of them touches it.
 */
using System.Collections.Generic;
using UnityEngine;

public class BallContainer
{
    static BallContainer _instance;
    private List<PrefabBallObject> ListPreLoadBall;
    private PrefabBallObject PreLoadShadow;
    private PrefabBallObject Current;
    private GameObject SelectedPrefab;

    public static BallContainer Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new BallContainer();
            };
            return _instance;
        }
    }

    public void Init(GameObject prefab)
    {
        // A different prefab destroys the old balls and drops the last-used ball, so UseLastBall
        // cannot hand back an object of the old prefab.
        if (SelectedPrefab == null || !SelectedPrefab.Equals(prefab))
        {
            Clear();
            Current = null;
            SelectedPrefab = prefab;
            ListPreLoadBall = new List<PrefabBallObject>();
            for (int i = 0; i < 15; i++)
            {
                PrefabBallObject prefabBallObject = new PrefabBallObject
                {
                    Prefab = GameObject.Instantiate(prefab),
                    IsAvailable = true
                };
                ListPreLoadBall.Add(prefabBallObject);
            }

            // The shadow does not depend on the ball prefab, so it is made once and kept across
            // prefab changes.
            if (PreLoadShadow == null)
            {
                PreLoadShadow = new PrefabBallObject()
                {
                    Prefab = GameObject.Instantiate(PrefabManager.GetBallShadow()),
                    IsAvailable = false
                };        
            }
        }
    }

    public PrefabBallObject Use()
    {
        PrefabBallObject temp = null;
        foreach (PrefabBallObject item in ListPreLoadBall)
        {
            if (item.IsAvailable == true)
            {
                item.IsAvailable = false;
                temp = item;
                Current = temp;
                break;
            }
        }
        ListPreLoadBall.Remove(temp);
        ListPreLoadBall.Insert(ListPreLoadBall.Count, temp);
        return temp;
    }

    public PrefabBallObject UseShadow()
    {
        return PreLoadShadow;
    }

    /// <summary>
    /// Returns the ball from the latest Use, even after Reset has marked it free. It takes a new
    /// ball only when no Use has run since the last rebuild.
    /// </summary>
    public PrefabBallObject UseLastBall()
    {
        return Current != null ? Current : Use();
    }

    public void Release(GameObject ball)
    {
        foreach (PrefabBallObject item in ListPreLoadBall)
        {
            if (ball.Equals(item.Prefab))
            {
                item.IsAvailable = true;
                break;
            }
        }
    }

    private void Clear()
    {
        if (ListPreLoadBall != null && ListPreLoadBall.Count > 0)
        {
            foreach (PrefabBallObject item in ListPreLoadBall)
            {
                item.IsAvailable = false;     
                GameObject.DestroyImmediate(item.Prefab);
            }
        }
    }

    public void Reset()
    {
        foreach (PrefabBallObject item in ListPreLoadBall)
        {
            item.IsAvailable = true;
        }        
    }
}
