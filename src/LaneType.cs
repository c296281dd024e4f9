/// <summary>
/// Left, Center and Right run 0 to 2; Null at 3 means out of range.
/// </summary>
public enum LaneType
{
    //左
    Left = 0,
    //中
    Center = 1,
    //右
    Right = 2,
    //不在范围内
    Null = 3,
}
