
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
