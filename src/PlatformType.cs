/// <summary>
/// Target platform tags written in lowercase; android is 0, so it is the default.
/// </summary>
public enum PlatformType
{
    android,
    ios,
}
