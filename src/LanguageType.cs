/// <summary>
/// Chinese is zero, so an unset language means Chinese.
/// </summary>
public enum LanguageType
{
    //中文
    Chinese = 0,
    //英文
    English = 1,
}
