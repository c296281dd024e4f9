using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 界面动画效果: tweens its own transform between startValue and endValue, the local position for
/// Move and the local scale for Scale.
/// </summary>
public class UIDotweenEffect : MonoBehaviour
{
    public TweenEffectType effectType;
    public Vector3 startValue;
    public Vector3 endValue;
    public float duration = 0.3f;
    public float delayTime;

    /// <summary>
    /// 播放: jumps to startValue and tweens to endValue after delayTime.
    /// </summary>
    public void DotweenEffectPlay()
    {
        DotweenEffectPlay(null);
    }

    public void DotweenEffectPlay(Action callback)
    {
        transform.DOKill();
        SetValue(startValue);
        TweenTo(endValue, delayTime, callback);
    }

    /// <summary>
    /// 倒放: tweens from where it is back to startValue, then runs callback.
    /// </summary>
    public void DotweenEffectRewind()
    {
        DotweenEffectRewind(null);
    }

    public void DotweenEffectRewind(Action callback)
    {
        transform.DOKill();
        TweenTo(startValue, 0, callback);
    }

    /// <summary>
    /// 重置: stops the tween and puts it back at startValue.
    /// </summary>
    public void Reset()
    {
        transform.DOKill();
        SetValue(startValue);
    }

    /// <summary>
    /// 刷新: stops the tween and puts it at endValue, as after a finished play.
    /// </summary>
    public void Refresh()
    {
        transform.DOKill();
        SetValue(endValue);
    }

    private void SetValue(Vector3 value)
    {
        if (effectType == TweenEffectType.Scale)
        {
            transform.localScale = value;
        }
        else
        {
            transform.localPosition = value;
        }
    }

    private void TweenTo(Vector3 value, float delay, Action callback)
    {
        Tweener tween = effectType == TweenEffectType.Scale ? transform.DOScale(value, duration) : transform.DOLocalMove(value, duration);
        tween.SetDelay(delay).OnComplete(() => { if (callback != null) callback(); });
    }
}
