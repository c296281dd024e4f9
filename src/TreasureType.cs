/// <summary>
/// 宝箱类型
/// </summary>
public enum TreasureType
{
    //免费
    Normal,
    //钥匙
    Free,
    //宝石
    Jewel
}
