/// <summary>
/// 路类型
/// </summary>
public enum RoadType
{
    //直行通道
    StraightRoad,
    //单车道
    SingleLaneRoad
}
