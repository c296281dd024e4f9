using DG.Tweening;
using UnityEngine;

/// <summary>
/// 手指动画: the guide's finger, which moves from begin to end over and over (a swipe or a tap),
/// turned by rotation. Positions are local to the finger's parent at Show.
/// </summary>
public class FingerAnimation : MonoBehaviour
{
    private Vector3 beginPos;
    private Vector3 endPos;
    private float duration;
    private Vector3 rotation;
    private float delay;

    /// <summary>
    /// Sets the move; Show plays it. rotation is in degrees (Vector3.forward * 180f points the
    /// finger the other way).
    /// </summary>
    public void InitInfo(Vector3 begin, Vector3 end, float duration, Vector3 rotation, float delay)
    {
        this.beginPos = begin;
        this.endPos = end;
        this.duration = duration;
        this.rotation = rotation;
        this.delay = delay;
    }

    /// <summary>
    /// Shows the finger and starts the last move set by InitInfo again from its beginning.
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
        transform.DOKill();
        transform.localPosition = beginPos;
        transform.localEulerAngles = rotation;
        transform.DOLocalMove(endPos, duration).SetDelay(delay).SetLoops(-1, LoopType.Restart);
    }

    public void Hide()
    {
        transform.DOKill();
        gameObject.SetActive(false);
    }
}
