/// <summary>
/// 装备类型：僚机 / 翅膀
/// </summary>
public enum EquipType
{
    Plane,
    Wing,
}
