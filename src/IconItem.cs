using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IconItem : MonoBehaviour
{
    public Text countText;
    public Image icon;
    public ParticleSystem ps;
    /// <summary>
    /// Grows over 0.5 s, holds for 1 s, then flattens vertically over 0.5 s. At the end it runs
    /// callback and destroys itself.
    /// </summary>
    public void PlayAnimEffect(string iconName, int count, Action callback)
    {
        icon.sprite = SpriteManager.Instance.GetSpriteByName(iconName);
        countText.text = "+" + count;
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
