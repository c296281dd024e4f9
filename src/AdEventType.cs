// Stand-in for the game's AdEventType enum (not the real file).
public enum AdEventType
{
    Show,
    Click,
    Close,
}
