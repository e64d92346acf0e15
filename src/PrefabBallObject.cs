/*
 * Wraps a pooled ball: making it available deactivates the object and resets it, while taking it
 * activates it.
 */
using UnityEngine;

public class PrefabBallObject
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
            // Prefab must already be assigned, because this setter dereferences it.
            Prefab.SetActive(!isAvailable);
            if (value)
            {
                Prefab.GetComponent<BallController>().ResetBall();                
            }
      
        }
    }
    public GameObject Prefab
    {
        get;set;
    }
}
