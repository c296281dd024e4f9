public enum GiftEventType
{
    //礼包弹出
    Show,
    //礼包激活
    Activate,
}
