
/// <summary>
/// 工具类.
/// </summary>
public static class Util
{
    /// <summary>
    /// 刘海屏高度 in pixels, which the HUD moves down by. The stand-in screen has no notch: 0.
    /// </summary>
    public static int GetScreenNotch()
    {
        return 0;
    }
}
