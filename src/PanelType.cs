/// <summary>
/// Each panel has an explicit value from 0 to 49 with no gaps. Because the numbers are written out,
/// reordering or inserting members leaves existing values intact. A new panel should take 50 or
/// above, since reusing a number would make two names compare equal. MaininterfacePanel is 0, so an
/// unset PanelType means the main screen.
/// </summary>
public enum PanelType
{
    /// <summary>
    /// 主界面
    /// </summary>
    MaininterfacePanel = 0,
    /// <summary>
    /// 角色明细界面
    /// </summary>
    CharacterDetailPanel = 1,
    /// <summary>
    /// 建筑明细界面
    /// </summary>
    BuildingDetailPanel = 2,
    /// <summary>
    /// 宝箱界面
    /// </summary>
    TreasurePanel = 3,
    /// <summary>
    /// 游戏中的ui界面
    /// </summary>
    GameUIPanel = 4,
    /// <summary>
    /// 底部界面
    /// </summary>
    BottomPartsPanel = 5,
    /// <summary>
    /// 设置界面
    /// </summary>
    SettingPanel = 6,
    /// <summary>
    /// 任务界面
    /// </summary>
    TaskPanel = 7,
    /// <summary>
    /// 游戏中的暂停界面
    /// </summary>
    PausePanel = 8,
    /// <summary>
    /// 游戏玩家阵亡清屏界面
    /// </summary>
    ResurreecPanel = 9,
    /// <summary>
    /// 游戏结束界面
    /// </summary>
    GameEndingScorePanel = 10,
    /// <summary>
    /// 新手礼包
    /// </summary>
    NewPlayerGiftPanel = 11,
    /// <summary>
    /// 限时礼包
    /// </summary>
    LimitTimeGiftPanel = 12,
    /// <summary>
    /// 升级礼包界面
    /// </summary>
    UpgradeGiftPanel = 13,
    /// <summary>
    /// 解锁界面
    /// </summary>
    UnlockBuildingPanel = 14,
    /// <summary>
    /// 排行榜界面
    /// </summary>
    RankingPanel = 15,
    /// <summary>
    /// 超值好礼界面
    /// </summary>
    ChangXiangGiftPanel = 16,
    /// <summary>
    /// 广告道具界面
    /// </summary>
    AdSkillPanel = 17,
    /// <summary>
    /// 继续飞行界面
    /// </summary>
    ContinueFlyPanel = 18,
    /// <summary>
    /// 最后飞行界面
    /// </summary>
    LastFlyPanel = 19,
    /// <summary>
    /// 普通宝箱开启概率界面
    /// </summary>
    TreasureProbabilityPanel = 20,
    /// <summary>
    /// 主宝箱开启概率界面
    /// </summary>
    MainTreasureProbabilityPanel = 21,
    /// <summary>
    /// 装备界面
    /// </summary>
    EquipmentPanel = 22,
    /// <summary>
    /// 提示界面
    /// </summary>
    InfoPanel = 23,
    /// <summary>
    /// 道具不足提示界面
    /// </summary>
    PropNotEnoughPanel = 24,
    /// <summary>
    /// 昵称设置界面
    /// </summary>
    NickNameSettingPanel = 25,
    /// <summary>
    /// 排行规则界面
    /// </summary>
    RankingRulePanel = 26,
    /// <summary>
    /// 排行奖励界面
    /// </summary>
    RankingRewardPanel = 27,
    /// <summary>
    /// 兑换码奖励界面
    /// </summary>
    ExchangeCodeRewardPanel = 28,
    /// <summary>
    /// 装备升级界面
    /// </summary>
    EquipUpgradePanel = 29,
    /// <summary>
    /// 商店界面
    /// </summary>
    ShopPanel = 30,
    /// <summary>
    /// 宝箱开启之后窗口界面
    /// </summary>
    TreasureWinningPanel = 31,
    /// <summary>
    /// 商店二次购买确认界面
    /// </summary>
    ShopSecondSurePanel = 32,
    /// <summary>
    /// 属性展示界面
    /// </summary>
    PropertyDisplayPanel = 33,
    /// <summary>
    /// 退出游戏界面
    /// </summary>
    QuitGamePanel = 34,
    /// <summary>
    /// 赠送关卡字母
    /// </summary>
    FreeCheckPointGift = 35,
    /// <summary>
    /// 赠送的月卡界面
    /// </summary>
    MonthCardGiftPanel = 36,
    /// <summary>
    /// 月卡领取界面
    /// </summary>
    MonthCardGiftRewardPanel = 37,
    /// <summary>
    /// 登录奖励
    /// </summary>
    SignPanel = 38,
    /// <summary>
    /// 登陆奖励周卡界面
    /// </summary>
    SignWeekPanel = 39,
    /// <summary>
    /// 邮箱界面
    /// </summary>
    MailBoxPanel = 40,
    /// <summary>
    /// 版本信息
    /// </summary>
    VersionInfoPanel = 41,
    /// <summary>
    /// 月卡介绍界面
    /// </summary>
    MonthCardInfoPanel = 42,
    /// <summary>
    /// 看广告领取奖励
    /// </summary>
    AdvertisementRewardPanel = 43,
    /// <summary>
    /// 红包奖励界面
    /// </summary>
    RedPacketRewardPanel = 44,
    /// <summary>
    /// 签到双倍广告奖励界面
    /// </summary>
    SignDoubleRewardPanel = 45,
    /// <summary>
    /// 主宝箱开启之后界面
    /// </summary>
    MainTreasureWinningPanel = 46,
    /// <summary>
    /// 额外奖励界面
    /// </summary>
    ExtraRewardPanel = 47,
    /// <summary>
    /// 等待界面
    /// </summary>
    WaitForPanel = 48,
    /// <summary>
    /// 警告界面
    /// </summary>
    WarnTipPanel = 49
}
