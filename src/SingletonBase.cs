/// <summary>
/// 普通单例基类: the instance is created on first use and lives for the rest of the program.
/// </summary>
public class SingletonBase<T> where T : new()
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }
    }
}
