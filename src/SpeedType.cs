/// <summary>
/// 速度类型
/// </summary>
public enum SpeedType
{
    //速度一
    One = 0,
    //速度二
    Two = 1,
    //速度三
    Three = 2,
    //速度四
    Four = 3,
}
