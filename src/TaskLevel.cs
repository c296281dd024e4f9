/// <summary>
/// 任务完成难度
/// </summary>
public enum TaskLevel
{
    /// <summary>
    /// Low is zero, so an unset level means Low.
    /// </summary>
    Low = 0,
    Middle = 1,
    High = 2,
}
