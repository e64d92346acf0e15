/*
 * Pools five star instances behind a lazily created single instance, and Init builds the list that
 * Use, Release and ResetAll walk. Use hands out the first free star, or null when all five are
 * taken. Release frees a star and, through a coroutine run on the GameController instance,
 * detaches it from its parent one second later. ResetAll frees and detaches every star at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StarContainer
{
    static StarContainer _instance;
    private List<PrefabStarObject> ListPreLoadStar;

    public static StarContainer Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new StarContainer();
            };
            return _instance;
        }
    }

    public void Init()
    {
        ListPreLoadStar = new List<PrefabStarObject>();
        for (int i = 0; i < 5; i++)
        {
            PrefabStarObject prefabStarObject = new PrefabStarObject
            {
                Prefab = GameObject.Instantiate(PrefabManager.GetStar()),
                IsAvailable = true
            };
            ListPreLoadStar.Add(prefabStarObject);
        }
    }

    public PrefabStarObject Use()
    {
        PrefabStarObject temp = null;
        foreach (PrefabStarObject item in ListPreLoadStar)
        {
            if (item.IsAvailable == true)
            {
                item.IsAvailable = false;
                temp = item;
                break;
            }
        }
        // Only a found star is moved to the end of the list, so a null result leaves the order as
        // it was.
        if (temp != null)
        {
            ListPreLoadStar.Remove(temp);
            ListPreLoadStar.Insert(ListPreLoadStar.Count, temp);
        }
        return temp;
    }

    /// <summary>
    /// The star is free again at once, but it only leaves its parent a second later, and only if
    /// no Use has taken it again by then.
    /// </summary>
    public void Release(GameObject star)
    {
        foreach (PrefabStarObject item in ListPreLoadStar)
        {
            if (star.Equals(item.Prefab))
            {
                item.IsAvailable = true;
                Reset(item);
                break;
            }
        }
    }

    public void Reset(PrefabStarObject star)
    {
        // This class is not a MonoBehaviour, so the GameController instance hosts the coroutine.
        GameController.Instance.StartCoroutine(ResetStar(star));        
    }

    IEnumerator ResetStar(PrefabStarObject star)
    {
        yield return new WaitForSeconds(1f);
        // A Use within the second sets IsAvailable to false, so a star taken again in the meantime
        // keeps its parent.
        if (star.IsAvailable)
        {
            star.Prefab.transform.parent = null;
        }
    }

    public void ResetAll()
    {
        foreach (PrefabStarObject item in ListPreLoadStar)
        {
            item.IsAvailable = true;
            item.Prefab.transform.parent = null;
        }
    }
}
