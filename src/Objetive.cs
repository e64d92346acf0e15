using UnityEngine;

/// <summary>
/// Serializable because it is stored inside PersistentData. Number and IsSpecial together pick both
/// the sprite and the prefab.
/// </summary>
[System.Serializable]
public class Objetive
{
    public Objetive(bool isSpecial, int number)
    {
        IsSpecial = isSpecial;
        Number = number;
    }

    public bool IsSpecial { get; set; }

    /// <summary>
    /// Propiedad imagen del Objetivo
    /// </summary>
    /// <value>Valor.</value>
    public Sprite ImageObjetive
    {
        get
        {
            // Loaded on every read. For example, Number 4, special, loads
            // ImageSpecialObjetiveFolder + "4".
            return Resources.Load<Sprite>(
                !IsSpecial ? Parameters.ImageObjetiveFolder + Number.ToString()
           : Parameters.ImageSpecialObjetiveFolder + Number.ToString());
        }
    }
    /// <summary>
    /// Propiedad que controla el numero del sprite del Objetivo, si es 0 es el objetivo inicial.
    /// </summary>
    /// <value>Numero de Objetivo</value>
    public int Number { get; set; }
 
    public GameObject PrefabObjetive
    {
        get{         return PrefabManager.GetObjetive(Number,IsSpecial); }
    }
}
