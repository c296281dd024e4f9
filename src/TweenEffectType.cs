/// <summary>
/// Move is zero, so an unset effect type means Move.
/// </summary>
public enum TweenEffectType
{
    //移动
    Move = 0,
    //缩放
    Scale = 1,
}
