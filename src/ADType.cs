// Stand-in for the game's ADType enum (not the real file): the ad kinds ADInterface sends.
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
