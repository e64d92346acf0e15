/*
 * Pairs a pooled GameObject with an availability flag; setting the flag only stores it and does
 * not touch the object.
 */
using UnityEngine;

public class PrefabAddPointObject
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
