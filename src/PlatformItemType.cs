/// <summary>
/// YiDong is zero, so an unset value means YiDong.
/// </summary>
public enum PlatformItemType
{
    //移动
    YiDong,
    //电信
    DianXin,
    //联通
    LianTong
}
