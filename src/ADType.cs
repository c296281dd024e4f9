// The ad kinds ADInterface sends.
/// <summary>
/// 广告类型
/// </summary>
public enum ADType
{
    Unused,
    CPAD,
    SceneVideoAD,
    BannerStart,
    BannerEnd,
    NativeStartAD,
    NativeEndAD,
    RewardVideoAD,
}
