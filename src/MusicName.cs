/// <summary>
/// Track names for one UI background and five numbered game backgrounds, valued 0 to 5.
/// </summary>
public enum MusicName
{
    UIBackground,
    GameBackground1,
    GameBackground2,
    GameBackground3,
    GameBackground4,
    GameBackground5,
}
