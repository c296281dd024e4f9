/// <summary>
/// Hight is zero, so an unset rank type means Hight.
/// </summary>
public enum RankType
{
    //最高
    Hight,
    //赛季
    Season,
}
