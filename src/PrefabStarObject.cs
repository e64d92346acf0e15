using UnityEngine;

/// <summary>
/// Pool entry pairing a star object with an availability flag.
/// </summary>
public class PrefabStarObject
{
    bool isAvailabe;
    public bool IsAvailable
    {
        get
        {
            return isAvailabe;
        }

        set
        {
            isAvailabe = value;
        }
    }
    public GameObject Prefab
    {
        get;set;
    }
}
