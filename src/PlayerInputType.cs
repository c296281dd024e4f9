public enum PlayerInputType
{
    /// <summary>
    /// Null is zero and is the default, meaning no swipe or click.
    /// </summary>
    Null = 0,
    //左滑
    Left = 1,
    //右滑
    Right = 2,
    //上滑
    Up = 3,
    //下滑
    Down = 4,
    //点击屏幕
    Click = 5,
}
