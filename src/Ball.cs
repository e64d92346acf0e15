using UnityEngine;

[System.Serializable]
public class Ball
{
    public Ball(bool isSpecial, int number)
    {
        IsSpecial = isSpecial;
        Number = number;
    }

    public bool IsSpecial { get; set; }

    /// <summary>
    /// Propiedad imagen de bola del Ball
    /// </summary>
    /// <value>Valor.</value>
    public Sprite ImageBall
    {
        get
        {
            // Loaded from Resources on every read. For example, Number 7, not special, loads
            // ImageBallFolder + "7".
            return Resources.Load<Sprite>(
                !IsSpecial ? Parameters.ImageBallFolder + Number.ToString()
           : Parameters.ImageSpecialBallFolder + Number.ToString());
        }
    }
    /// <summary>
    /// Propiedad que controla el numero del sprite de bola del Ball, si es 0 es la bola inicial.
    /// </summary>
    /// <value>Numero de Bola</value>
    public int Number { get; set; }
 
    public GameObject PrefabBall
    {
        get{         return PrefabManager.GetBall(Number,IsSpecial); }
    }
}
