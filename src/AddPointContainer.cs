/*
 * Keeps a pool of ten score-popup objects, made from the point animation prefab, behind a lazily
 * created single instance. Init must run before Use or Release, since both walk the list it
 * builds. Use takes the first free popup, parents it, writes the score and starts its animation.
 * Release marks the given object free again without moving or hiding it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AddPointContainer
{
    static AddPointContainer _instance;
    private List<PrefabAddPointObject> ListPreLoadPoint;

    public static AddPointContainer Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AddPointContainer();
            };
            return _instance;
        }
    }

    public void Init()
    {
        ListPreLoadPoint = new List<PrefabAddPointObject>();
        for (int i = 0; i < 10; i++)
        {
            PrefabAddPointObject prefabAddPointObject = new PrefabAddPointObject
            {
                Prefab = GameObject.Instantiate(PrefabManager.GetPointAnimation()),
                IsAvailable = true
            };
            ListPreLoadPoint.Add(prefabAddPointObject);
        }
       
    }

    /// <summary>
    /// Takes the first free popup and moves it to the end of the list, so the next search meets the
    /// entries taken longest ago first. For point 3 the text reads "+3" and the font size is 150.
    /// </summary>
    public PrefabAddPointObject Use(int point,Transform parent)
    {
        PrefabAddPointObject temp = null;
        foreach (PrefabAddPointObject item in ListPreLoadPoint)
        {
            if (item.IsAvailable == true)
            {
                item.IsAvailable = false;
                temp = item;
                break;
            }
        }
        ListPreLoadPoint.Remove(temp);
        ListPreLoadPoint.Insert(ListPreLoadPoint.Count, temp);

        temp.Prefab.transform.SetParent(parent);
        var text = temp.Prefab.GetComponent<Text>();
        text.text = "+"+ point.ToString();
        // Scores of 2 or more show at font size 150, the others at the prefab's size.
        if (point >= 2)
            text.fontSize = 150;
        else
            text.fontSize = PrefabManager.GetPointAnimation().GetComponent<Text>().fontSize;

        temp.Prefab.GetComponent<Animator>().SetTrigger("Anim");
        return temp;
    }

    /// <summary>
    /// Matches by GameObject equality, so an object that is not in this pool changes nothing.
    /// </summary>
    public void Release(GameObject point)
    {
        foreach (PrefabAddPointObject item in ListPreLoadPoint)
        {
            if (point.Equals(item.Prefab))
            {
                item.IsAvailable = true;
                break;
            }
        }
    }
}
