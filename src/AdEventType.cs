/// <summary>
/// Names an ad event; CollectInfoEvent.SendAdEvent appends the member's name to the event name it
/// sends.
/// </summary>
public enum AdEventType
{
    Show,
    Click,
    Close,
}
