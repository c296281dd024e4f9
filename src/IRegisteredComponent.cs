using System;

/// <summary>
/// 如果组件使用System.Activator.Createnstance的方法创建对象
/// 那么该组件必须继承此类,这样MonoBehaviourBase的AddComponentToGameObject()方法可以将对象add到场景节点中
/// </summary>
public interface IRegisteredComponent
{
    /// <summary>
    /// 获取被注册组件的基本类型
    /// 如果组件继承MonoBehaviourBase则返回typeof(MonoBehaviourBase)
    /// 如果组件继承MonoSingletonBase则返回typeof(MonoSingletonBase)
    /// </summary>
    Type GetRegisteredComponentBaseClassType();
}
