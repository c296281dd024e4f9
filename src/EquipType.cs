// Stand-in for the game's EquipType enum (not the real file).
/// <summary>
/// 装备类型：僚机 / 翅膀
/// </summary>
public enum EquipType
{
    Plane,
    Wing,
}
