/*
 * Pairs a pooled star GameObject with an availability flag that is only stored, with no effect on
 * the object.
 */
using UnityEngine;

public class PrefabStarObject
{
    bool isAvailable;
    public bool IsAvailable
    {
        get
        {
            return isAvailable;
        }

        set
        {
            isAvailable = value;
        }
    }
    public GameObject Prefab
    {
        get;set;
    }
}
