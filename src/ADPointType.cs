// Only the points that ADInterface and the panels name. ADInterface tests
// RewardBoxStart..Goldenmoney as a range (reward videos), so the members between them stay together
// and nothing else goes inside.
/// <summary>
/// 广告触发点
/// </summary>
public enum ADPointType
{
    MainStart,
    MainEnd,
    MainHideTopAndBottom,
    MainShowTopAndBottom,
    SettingStart,
    SettingEnd,
    UnlockBuildStart,
    UnlockBuildEnd,
    BuildingStart,
    TreasureStart,
    DailyTaskStart,
    PauseStart,
    CharacterStart,
    GetSignReward,
    CheckPoint,
    PassGiftStart,
    PassGiftEnd,
    LevelStart,
    LevelEnd,
    GiftStart,
    GiftEnd,
    ContinueFlyStart,
    ContinueFlyEnd,
    AdSkillStart,
    AdSkillEnd,
    LastFlyStart,
    LastFlyEnd,
    SignDoubleRewardStart,
    SignDoubleRewardEnd,
    AdvertisementRewardStart,
    AdvertisementRewardEnd,
    ResurrectStart,
    ResurrectEnd,
    // Reward video range: RewardBoxStart .. Goldenmoney.
    RewardBoxStart,
    //主界面闲置30秒视频
    ThirtySecondsVideo,
    Goldenmoney,
}
