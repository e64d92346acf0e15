using UnityEngine;

/// <summary>
/// Pool entry pairing a pooled object with a flag saying whether it can be handed out.
/// </summary>
public class PrefabAddPointObject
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
