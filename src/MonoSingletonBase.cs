using UnityEngine;

/// <summary>
/// 自动创建的Mono单例基类: on first use it creates its own object named after the class, keeps it
/// across scene loads and calls Init once. A destroyed instance is created again on the next use.
/// </summary>
public class MonoSingletonBase<T> : MonoBehaviour where T : MonoSingletonBase<T>
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject(typeof(T).Name);
                _instance = go.AddComponent<T>();
                DontDestroyOnLoad(go);
                _instance.Init();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 初始化, called once right after the instance is created.
    /// </summary>
    public virtual void Init()
    {
    }
}
