// Stand-in for the game's own ConvertTool, missing from the first commit: written from its
// callers here, not the original.

/// <summary>
/// 转换工具.
/// </summary>
public static class ConvertTool
{
    /// <summary>
    /// {1, 2, 3} with "|" gives "1|2|3", the form PlayerData saves arrays in.
    /// </summary>
    public static string AnyTypeArrayToString<T>(T[] arr, string separator)
    {
        return string.Join(separator, arr);
    }
}
