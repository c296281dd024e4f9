/// <summary>
/// 任务类型
/// </summary>
public enum TaskType
{
    /// <summary>
    /// Numbering starts at 1, so a zeroed value is no task. The trailing low, middle and high notes
    /// are comments only; TaskLevel is a separate enum.
    /// </summary>
    CollectCoin = 1,//收集次数         低
	CollectMagnet = 2,//磁铁使用次数       低
	CollectSheild = 3,//护盾使用次数       低
	CollectCoinByMagnet = 4,//通过磁铁吸取金币  中
	ColletCoinByFly = 5,//通过飞行拿金币    中  
	SlideThroughObstacle = 6,//从障碍物底下滑过  中
	UpperSlope = 7,//爬上斜坡                 高
	SlidCrash = 8,//滑铲撞死                    高
	EnterTransferGate = 9,//进入中转门          高
	GoThroughCheckPoint = 10,//通过检查站      高
	SkipCar = 11,//跳过车辆                    低
	SkipBox = 12,//跳过方块                    低
	SkipRoadblocks = 13,//跳过路障             低
	ColletScore = 14,//收集分数                 低
	ContinueNoCollision = 15,//连续不碰撞       中  
	ContinueNoColletCoin = 16,//不间断收集金币  中
	ContinueNoSkipBox = 17,//连续不跳箱子       高
	ContinueNoGoThroughSlideRoadblocks = 18,//连续不滑铲通过路障 高
	ContinueStayLeftMid = 19,//连续停留在左中通道 高  
	ContinueStayRightMid = 20,//  连续停留在右中通道 高
	ColletTreasure = 21,//收集宝箱                 低
	UseReborn = 22,//使用重生                      高
	SingleRunTime = 23,//单局存活时长                高 
	SingleColletScore = 24,//单局收集分数            低
	SingleNoUsePropColletEnergy = 25,//不使用道具的情况下单次收集次能量数量 高
	SingleNoUsePropColletScore = 26,//单局不使用道具的情况下收集金币数量    高
}
