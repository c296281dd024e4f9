/// <summary>
/// 新手引导步骤
/// </summary>
public enum GuideStep
{
    /// <summary>
    /// 第一次进入开始游戏
    /// </summary>
    FirstEnterStartGame,
    /// <summary>
    /// 游戏上滑操作引导
    /// </summary>
    GameUpOperation,
    /// <summary>
    /// 游戏下滑操作引导
    /// </summary>
    GameDownOperation,
    /// <summary>
    /// 游戏左滑操作引导
    /// </summary>
    GameLeftOperation,
    /// <summary>
    /// 游戏右滑操作引导
    /// </summary>
    GameRightOperation,
    /// <summary>
    /// 准备开始游戏
    /// </summary>
    GameStartOperation,
    /// <summary>
    /// 回到主界面引导升级出现
    /// </summary>
    EnterBuildUpgrade,
    /// <summary>
    /// 引导升级建筑
    /// </summary>
    BuildItemUpgrade,
    /// <summary>
    /// 第二次开始游戏
    /// </summary>
    SecondStartGame,
    /// <summary>
    /// 进入宝箱界面
    /// </summary>
    EnterTreasure,
    /// <summary>
    /// 开启宝箱
    /// </summary>
    OpenTreasure,
    /// <summary>
    /// 点击开始快速打开宝箱
    /// </summary>
    QuickOpenTreasure,
    /// <summary>
    /// 立即开启最快打开宝箱
    /// </summary>
    NowOpenTreasure,
    /// <summary>
    /// 进入到角色升级界面
    /// </summary>
    EnterCharacterUpgrade,
    /// <summary>
    /// 第三次开始游戏
    /// </summary>
    ThirdStartGame,
    /// <summary>
    /// 第二次进入提示的宝箱界面
    /// </summary>
    SecondEnterTreasure,
    /// <summary>
    /// 第二次开启宝箱
    /// </summary>
    SecondOpenTreasure,
    /// <summary>
    /// 第二次快速立即开启宝箱
    /// </summary>
    SecondQuickOpenTreasure,
    /// <summary>
    /// 第二次进入建筑界面
    /// </summary>
    SecondEnterBuildUpgrade,
    /// <summary>
    /// 升级建筑物品
    /// </summary>
    SecondBuildItemUpgrade,
    /// <summary>
    /// 第四次开始游戏
    /// </summary>
    FourthStartGame,
    /// <summary>
    /// 道具升级引导
    /// </summary>
    PropUpgrade,
    /// <summary>
    /// 前往排行
    /// </summary>
    Ranking,
    /// <summary>
    /// 排行规则
    /// </summary>
    RankingRule,
    /// <summary>
    /// 排行段位
    /// </summary>
    RankingDan,
    /// <summary>
    /// 点击装备标签处
    /// </summary>
    ClickEquipmentBtn,
    /// <summary>
    /// 点击飞机标签处
    /// </summary>
    ClickPlaneBtn,
    /// <summary>
    /// 点击左飞翼标签处
    /// </summary>
    ClickWingSwitch,
    /// <summary>
    /// 变成大领导框时
    /// </summary>
    HomeStartHand,
}
