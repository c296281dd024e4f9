using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TaskCompleteTipItem : MonoBehaviour
{
    public Image icon;
    public ParticleSystem ps;
    /// <summary>
    /// Icon comes from the task that is current at call time. Grows, holds, flattens, then runs
    /// callback and destroys itself after about 2 s.
    /// </summary>
    public void PlayAnimEffect(Action callback)
    {
        icon.sprite = SpriteManager.Instance.GetSpriteByName(TaskData.Instance.GetTaskIcon(TaskManager.Instance.CurrentTaskId));
        Sequence seq = DOTween.Sequence();
        seq.Append(transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack)).AppendInterval(1f);
        seq.Append(transform.DOScale(new Vector3(1, 0, 0), 0.5f));
        seq.OnComplete(() => { CallBack(callback); });
        seq.Play();
        ps.Play();
    }

    /// <summary>
    /// callback may be null. It runs before the object is destroyed.
    /// </summary>
    private void CallBack(Action callback)
    {
        if (callback != null)
        {
            callback();
        }
        Destroy(gameObject);
    }

    IEnumerator PlayParticle()
    {
        yield return new WaitForSeconds(0.1f);
        ps.Play();
    }
}
