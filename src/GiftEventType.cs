// Stand-in for the game's GiftEventType enum (not the real file).
public enum GiftEventType
{
    //礼包弹出
    Show,
    //礼包激活
    Activate,
}
