/*
 * Gift panel that offers a fixed 18 keys. On show, unless the pay version is ShenHe, it turns on
 * the finger guide and the button effects according to player flags. It also starts a looping
 * scale tween on the button particle's first child. Hiding the panel kills that tween and turns
 * off the particles. Both buttons hide the panel and resume the game; only GetOnClick adds the
 * keys, marks the gift as taken and saves.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 免费关卡礼包
/// 展示18Key
/// </summary>
public class FreeCheckPointGift : PanelBase
{
    /// <summary>
    /// Key数量
    /// </summary>
    public Text keyCountText;

    public ParticleSystem buttonPs;

    public ParticleSystem shouzhiPs;

    public FingerGuide fingerGuide;

    private int keyCount = 18;

    private Transform psTran;
    /// <summary>
    /// The tween runs from this scale to effectedScale in 0.6 s each way, linearly and as a yoyo,
    /// for int.MaxValue loops. The scale is reset before each start.
    /// </summary>
    private Vector3 psOriginalScale = new Vector3(0.66f, 0.63f, 0f);
    private Vector3 effectedScale = new Vector3(0.75f, 0.7f, 0f);

    public override void InitPanel()
    {
        base.InitPanel();

        this.keyCountText.text = "X" + this.keyCount.ToString();
    }

    public override void ShowPanelCallBack()
    {
        base.ShowPanelCallBack();
        if (PlatformSetting.Instance.PayVersionType != PayVersionItemType.ShenHe)
        {
            if (PlayerData.Instance.GetPlayFingerGuideState() && fingerGuide != null)
            {
                fingerGuide.gameObject.SetActive(true);

                if (shouzhiPs != null)
                {
                    shouzhiPs.gameObject.SetActive(true);
                }
            }


            if (buttonPs != null)
            {
                buttonPs.gameObject.SetActive(true);
                if (PlayerData.Instance.GetPlayBreathingEffectState())
                {
                    psTran = buttonPs.transform.GetChild(0);
                    psTran.localScale = psOriginalScale;
                    psTran.DOScale(effectedScale, 0.6f)
                               .SetLoops(int.MaxValue, LoopType.Yoyo)
                               .SetEase(Ease.Linear);
                }
            }
        }
    }

    public override void HidePanel()
    {
        base.HidePanel();

        if (this.buttonPs!=null)
        {
            if (this.psTran != null)
            {
                // psTran is only set when the breathing effect has run, so the null check skips
                // the kill otherwise.
                DOTween.Kill(this.psTran);
            }
            
            buttonPs.gameObject.SetActive(false);
        }


        if (shouzhiPs != null)
        {
            shouzhiPs.gameObject.SetActive(false);
        }
    }

    public void CloseOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.CloseBtClick);

        UIManager.Instance.HidePanel(PanelType.FreeCheckPointGift);

        // Closing resumes the game without giving keys or changing the gift state.
        GameController.Instance.Resume();
    }

    public void GetOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.ButtonClick);

        PlayerData.Instance.AddPropNum(PropType.Key, keyCount);

        UIManager.Instance.HidePanel(PanelType.FreeCheckPointGift);

        PlayerData.Instance.SetFreeCheckPointGiftState(true);

        PlayerData.Instance.SaveData();

        GameController.Instance.Resume();
    }
}
