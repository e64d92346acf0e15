/*
 * Loads prefabs from Resources by path, building numbered paths for balls and objectives from a
 * Parameters folder plus the number. Each call loads again, and the as-cast yields null when no
 * GameObject is found at the path.
 */
using UnityEngine;

public static class PrefabManager
{
    public static GameObject GetBall(int number, bool special)
    {
        // For example, GetBall(3, true) loads PrefabSpecialBallFolder followed by "3". Special
        // numbers start at 0 and normal ones at 1, with normal 0 as the starting ball.
        return Resources.Load(
            (special ? Parameters.PrefabSpecialBallFolder : Parameters.PrefabBallFolder)
            + number.ToString()) as GameObject;
    }

    public static GameObject GetBallShadow()
    {
        return Resources.Load("Prefab/BallShadow") as GameObject;
    }

    public static GameObject GetBallForCustomize()
    {
        return Resources.Load("Prefab/Button_Customize") as GameObject;
    }

    public static GameObject GetObjetive(int number, bool special)
    {
        return Resources.Load(
            (special ? Parameters.PrefabSpecialObjetiveFolder : Parameters.PrefabObjetiveFolder)
            + number.ToString()) as GameObject;
    }

    public static GameObject GetWatch()
    {
        return Resources.Load("Prefab/Watch") as GameObject;
    }

    public static GameObject GetStar()
    {
        return Resources.Load("Prefab/ObjetiveStar") as GameObject;
    }

    public static GameObject GetPointAnimation()
    {
        return Resources.Load("Prefab/AddPointAnimation") as GameObject;
    }

    /// <summary>
    /// load the reward prefab
    /// </summary>
    /// <returns> Roulette Prefab, cuando vaya a mirar el regalo diario</returns>
    public static GameObject GetRoulettePrefab(string name)
    {
        return Resources.Load("Prefab/Roulette/" + name) as GameObject;
    }
}
