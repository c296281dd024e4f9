/// <summary>
/// 道具类型
/// </summary>
public enum PropType
{
	/// <summary>
	/// Numbering starts at 1, so a zeroed value is no prop.
	/// </summary>
	Energy = 1,
	Crystal = 2,
	Key = 3,
	Chest = 4,
	EnergyBeam = 5,//能量束
	Magnet = 6,//磁铁
	Shield = 7,//护盾
	Aircraft = 8,//飞机
	DoubleEnergy = 9,
    DoubleScore = 10,
}
