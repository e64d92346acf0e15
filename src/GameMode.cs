/// <summary>
/// Endless comes first, so a new save's default value is Endless.
/// </summary>
public enum GameMode
{
    Endless,
    TimeChallenge
}
