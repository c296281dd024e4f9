// Sends a game-progress event to the Java side, in the same "k1=v1;k2=v2" form as CollectInfoEvent.

/// <summary>
/// 游戏进度统计事件
/// </summary>
public class GameInfoEvent
{
    public static void SendGameEvent(GameEventType type, params string[] keyValues)
    {
        CollectInfoEvent.CallJava("GameInfoEvent", type.ToString(), keyValues);
    }
}
