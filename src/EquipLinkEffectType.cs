/// <summary>
/// 连携效果：能量 / 分数
/// </summary>
public enum EquipLinkEffectType
{
    Energy,
    Score,
}
