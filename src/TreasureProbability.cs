/// <summary>
/// 普通宝箱类型
/// </summary>
public enum NormalTreasureState
{
    //购买
    Buy,
    //打开
    Open,
    //剩余时间购买
    RemianingTimeBuy,
    //领取
    Get,
}
/// <summary>
/// 主宝箱类型
/// </summary>
public enum MainTreasureState
{
    /// <summary>
    /// None makes zero mean no state, unlike NormalTreasureState, where zero is Buy.
    /// </summary>
    None,
    //购买
    Buy,
    //打开
    Open,
    //剩余时间购买
    RemianingTimeBuy,
    //领取
    Get,
    /// 回收: the slot is empty again (its treasure was taken), so it holds no treasure.
    Recycle
}
