// Stand-in for DOTween's callback, getter and setter delegates (not the real DOTween plug-in).
namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}
