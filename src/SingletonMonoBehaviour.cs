using UnityEngine;

/// <summary>
/// 场景单例基类: a component placed in the scene; Instance is the one whose Awake ran last.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
{
    public static T Instance;

    protected virtual void Awake()
    {
        Instance = (T)this;
    }
}
