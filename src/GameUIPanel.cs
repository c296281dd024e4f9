/*
 * Drives the in-run HUD: score, energy, the score multiplier, countdown icons for active props,
 * the record panel with its "new record" effect, the collected-treasure column and the link-effect
 * banner. ShowPanel reads the stored history score and current multiplier, subscribes to
 * GameData's score, energy and multiplier events, and starts CheckAnimEffect; HidePanel removes
 * those handlers and calls Reset. ScoreChange compares each new score with historyScore to slide
 * the record panel in or fire ShowNewRecord. GetTreasure, ShowTreasure and HideLeftTreasure run in
 * that order as one animation chain and share newTreasurePosIndex.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameUIPanel : PanelBase
{
    /// <summary>
    /// Assigned in InitPanel, so it refers to the most recently initialised panel.
    /// </summary>
    public static GameUIPanel Instance;
    public GameObject goPauseBtn;

    public Transform leftTreasureTran;
    public Transform newRecordTran;
    public Transform recordTran;
    public Transform linkEffectTran;
    public RectTransform topRect;
    public Text scoreText;
    public Text energyText;
    public Text socreMultipleText;
    public Text recoredText;
    public Text linkEffectTxt;
    public ImageFillAmount sheildFillAmount;
    public ImageFillAmount magnetFillAmount;
    public ImageFillAmount aircraftFillAmount;
    public ImageFillAmount doublecoinFillAmount;
    public ImageFillAmount doublescoreFillAmount;
    private bool isNewRecord = false;
    private int historyScore;
    public ParticleSystem breakeRecordPs;

    /// <summary>
    /// Transforms of the prop icons currently counting down, in order of arrival; PropCountDown
    /// uses each icon's index here for its x position.
    /// </summary>
    private List<Transform> propCountDownList = new List<Transform>();
    /// <summary>
    /// "Icon" children of leftTreasureTran in child order; index i is matched to
    /// MainTresaure.Instance.mainTreasureItems[i] in ShowPanel and ShowTreasure.
    /// </summary>
    private List<Transform> treasureList = new List<Transform>();

    /// <summary>
    /// Stays false for the first 5 s of CheckAnimEffect, so no new-record effect can fire before
    /// then.
    /// </summary>
    private bool isStartScoreAnimEffect = false;
    private bool isPlayedRecordAnimEffect = false;
    private bool isShowRecordPanel = false;
    /// <summary>
    /// Local x that parks recordTran off the right edge; ShowRecordPanel moves it to 290.
    /// </summary>
    private float rightHidePosX = 550;

    public ParticleSystem scoreMultiplePs;
    public ParticleSystem treasurePs;
    /// <summary>
    /// Last multiplier shown; ScoreMultipleChange compares against it to choose between the grow
    /// animation and a plain update.
    /// </summary>
    private int preScoreMultiple = 1;


    /// <summary>
    /// Set by GetTreasure and read later by the ShowTreasure callback to place the particle on that
    /// slot.
    /// </summary>
    private int newTreasurePosIndex = 0;
    /// <summary>
    /// Four fly-to targets, 130 apart vertically, indexed by GetTreasure's posIndex, so posIndex
    /// must be 0 to 3.
    /// </summary>
    private Vector3[] treasurePos = new Vector3[]
    {
        new Vector3(-270,380,0),
        new Vector3(-270,250,0),
        new Vector3(-270,120,0),
        new Vector3(-270,-10,0),
    };
    public override void InitPanel()
    {
        Instance = this;
        base.InitPanel();

        // Zero offsets stretch the panel to fill its parent exactly.
        RectTransform rectTransform = transform.GetComponent<RectTransform>();
        rectTransform.offsetMin = new Vector2(0, 0);
        rectTransform.offsetMax = new Vector2(0, 0);

        // Moves the top bar's upper edge down by twice the screen notch value.
        topRect.offsetMax = new Vector2(0, -Util.GetScreenNotch() * 2);

        // Bound to onDown, so pause fires on press rather than on release.
        EventTriggerListener.Get(goPauseBtn).onDown = OnClickButton;
        propCountDownList.Clear();
        sheildFillAmount.gameObject.SetActive(false);
        magnetFillAmount.gameObject.SetActive(false);
        aircraftFillAmount.gameObject.SetActive(false);
        doublecoinFillAmount.gameObject.SetActive(false);
        doublescoreFillAmount.gameObject.SetActive(false);

        ScoreChange(0);
        EnergyChange(0);
        isNewRecord = false;
        // Starts the record panel parked off screen at y = 360.
        recordTran.localPosition = new Vector3(rightHidePosX, 360, 0);

        treasureList.Clear();

        int count = 0;
        List<MainTreasureItemData> list = PlayerData.Instance.GetMainTreasureItemDatas();
        // Counts treasure entries not in the Recycle state; the first count slots are shown.
        foreach (MainTreasureItemData item in list)
        {
            if (item.state != MainTreasureState.Recycle)
            {
                count++;
            }
        }
        for (int i = 0; i < leftTreasureTran.childCount; i++)
        {
            Transform treasure = leftTreasureTran.GetChild(i).Find("Icon");
            if (i < count)
            {
                // Id 1 uses the normal treasure sprite and id 7 the large one; any other id keeps
                // the sprite already on the Image.
                int itemId = PlayerData.Instance.GetMainTreasureItemDatas()[i].itemId;
                if (itemId == 1)
                {
                    treasure.GetComponent<Image>().sprite = SpriteManager.Instance.GetSpriteByName("icon_treasure");
                }
                else if (itemId == 7)
                {
                    treasure.GetComponent<Image>().sprite = SpriteManager.Instance.GetSpriteByName("icon_largetreasure");
                }
                treasure.gameObject.SetActive(true);
            }
            else
            {
                treasure.gameObject.SetActive(false);
            }
            treasureList.Add(treasure);
        }
        // The column stays hidden until GetTreasure slides it in.
        leftTreasureTran.gameObject.SetActive(false);

        if (PlayerData.Instance.GetIsNewPlayer())
        {
            goPauseBtn.SetActive(false);
        }
    }

    public void Reset()
    {
        ScoreChange(0);
        EnergyChange(0);
        isNewRecord = false;
        isPlayedRecordAnimEffect = false;
        isShowRecordPanel = false;
        isStartScoreAnimEffect = false;
        recordTran.localPosition = new Vector3(rightHidePosX, 360, 0);
    }

    public void ShowNewRecord()
    {
        // Icon pops from scale 0 to 1 with a bounce over 0.5 s, waits 1 s, then fades to alpha 0
        // over 0.5 s; the colour is reset to opaque first so a repeat call is visible again.
        AudioManager.Instance.PlaySound(SoundName.NewRecord);

        Image recordImage = newRecordTran.GetComponent<Image>();
        recordImage.color = new Color(1, 1, 1, 1);
        newRecordTran.localScale = Vector3.zero;
        Sequence seq = DOTween.Sequence();
        seq.Append(newRecordTran.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBounce));
        seq.Append(recordImage.DOColor(new Color(1, 1, 1, 0), 0.5f).SetDelay(1f));
        seq.Play();
        breakeRecordPs.Play();
        // Once the record is beaten the remaining-distance panel has nothing left to show, so it
        // slides out.
        if (isShowRecordPanel)
        {
            HideRecordPanel();
        }
    }

    public void ShowRecordPanel()
    {
        recordTran.DOLocalMoveX(290, 0.5f);
        isShowRecordPanel = true;
    }

    private void HideRecordPanel()
    {
        recordTran.DOLocalMoveX(rightHidePosX, 0.5f);
        isShowRecordPanel = false;
    }

    public void SheildCountDown(float percent)
    {
        PropCountDown(percent, sheildFillAmount);
    }

    public void StopSheildCountDown()
    {
        StopPropCountDown(sheildFillAmount);
    }

    public void MagnetCountDown(float magnetTime)
    {
        // Remaining time over full duration, e.g. 3 of a 10 s magnet gives 0.3, which
        // PropCountDown draws as 0.7 filled.
        float percent = magnetTime / GameData.Instance.magnetTime;
        PropCountDown(percent, magnetFillAmount);
    }

    public void StopMagnetCountDown()
    {
        StopPropCountDown(magnetFillAmount);
    }

    public void AircraftCountDown(float aircraftTime)
    {
        float percent = aircraftTime / GameData.Instance.aircraftTime;
        PropCountDown(percent, aircraftFillAmount);
    }

    public void StopAircraftCountDown()
    {
        StopPropCountDown(aircraftFillAmount);
    }

    public void DoubleCoinCountDown(float doubleCoinTime)
    {
        float percent = doubleCoinTime / GameData.Instance.doubleCoinTime;
        PropCountDown(percent, doublecoinFillAmount);
    }

    public void StopDoubleCoinCountDown()
    {
        StopPropCountDown(doublecoinFillAmount);
    }

    public void DoubleScoreCountDown(float doubleScoreTime)
    {
        float percent = doubleScoreTime / GameData.Instance.doubleScoreTime;
        PropCountDown(percent, doublescoreFillAmount);
    }

    public void StopDoubleScoreCountDown()
    {
        StopPropCountDown(doublescoreFillAmount);
    }

    /// <summary>
    /// ratio is the remaining fraction and the fill shows the elapsed part, so 0.3 fills 0.7. When
    /// an icon is added, the listed icons line up 180 apart in order of arrival, so the third icon
    /// sits at x = 360 and a place freed by an ended icon is taken by the next.
    /// </summary>
    private void PropCountDown(float ratio, ImageFillAmount fillAmount)
    {
        if (!fillAmount.gameObject.activeSelf)
        {
            fillAmount.gameObject.SetActive(true);
        }

        if (!propCountDownList.Contains(fillAmount.transform))
        {
            propCountDownList.Add(fillAmount.transform);
            for (int i = 0; i < propCountDownList.Count; i++)
            {
                propCountDownList[i].localPosition = new Vector3(i * 180, 0, 0);
            }
        }

        fillAmount.SetFillAmount(1 - ratio);

        if (ratio <= 0)
        {
            fillAmount.gameObject.SetActive(false);
            propCountDownList.Remove(fillAmount.transform);
        }
    }

    private void StopPropCountDown(ImageFillAmount fillAmount)
    {
        // Fill is zeroed only when the icon is showing; an icon that is not running is left as is
        // and only dropped from the list if present.
        if (fillAmount.gameObject.activeSelf)
        {
            fillAmount.SetFillAmount(0);
            fillAmount.gameObject.SetActive(false);
        }

        if (propCountDownList.Contains(fillAmount.transform))
        {
            propCountDownList.Remove(fillAmount.transform);
        }
    }

    public override void ShowPanel()
    {
        base.ShowPanel();

        // Set before the call so the first ScoreMultipleChange sees equal values and updates the
        // text without the grow animation.
        preScoreMultiple = PlayerData.Instance.GetScoreMultiple();
        ScoreMultipleChange(preScoreMultiple);

        // Each ShowPanel must be followed by HidePanel before the next ShowPanel, or these
        // handlers are added twice and run twice per event.
        GameData.Instance.EnergyChangeEvent += EnergyChange;
        GameData.Instance.ScoreChangeEvent += ScoreChange;
        GameData.Instance.ScoreMultipleChangeEvent += ScoreMultipleChange;
        Debug.Log("进行第 " + PlayerData.Instance.GetPlayCount() + " 次游戏");

        //获取当前主界面宝箱数据   确定宝箱个数
        List<MainTreasureItem> list = MainTresaure.Instance.mainTreasureItems;
        for (int i = 0; i < list.Count; i++)
        {
            // Bought or recycled entries hide their slot; the loop indexes treasureList by i, so
            // it needs at least as many slots as there are entries.
            if (list[i].data.state == MainTreasureState.Buy || list[i].data.state == MainTreasureState.Recycle)
            {
                treasureList[i].gameObject.SetActive(false);
            }
            else
            {
                int itemId = list[i].data.itemId;
                if (itemId == 1)
                {
                    treasureList[i].GetComponent<Image>().sprite = SpriteManager.Instance.GetSpriteByName("icon_treasure");
                }
                else if (itemId == 7)
                {
                    treasureList[i].GetComponent<Image>().sprite = SpriteManager.Instance.GetSpriteByName("icon_largetreasure");
                }
                treasureList[i].gameObject.SetActive(true);
            }
        }
        historyScore = PlayerData.Instance.GetScoreHistoryRecord();
        // The score text shows the history record until the first ScoreChange event replaces it.
        scoreText.text = historyScore.ToString();
        // Started by name so this stop call ends any earlier run before restarting the timer.
        StopCoroutine("CheckAnimEffect");
        StartCoroutine("CheckAnimEffect");
    }

    public override void HidePanel()
    {
        GameData.Instance.EnergyChangeEvent -= EnergyChange;
        GameData.Instance.ScoreChangeEvent -= ScoreChange;
        GameData.Instance.ScoreMultipleChangeEvent -= ScoreMultipleChange;
        isNewRecord = false;
        Reset();
        base.HidePanel();
    }

    /// <summary>
    /// Waits 5 s, enables new-record detection, slides in the record panel when a history score
    /// exists, waits 5 s more, slides it out if still shown, then asks EquipmentMgr for link-effect
    /// tips. Timing uses Time.deltaTime, so a zero time scale stalls both waits.
    /// </summary>
    IEnumerator CheckAnimEffect()
    {
        isStartScoreAnimEffect = false;
        float time = 5;
        while (time > 0)
        {
            time -= Time.deltaTime;
            yield return null;
        }

        isStartScoreAnimEffect = true;

        //一局开始时显示历史记录
        if (historyScore > 0)
        {
            recoredText.text = historyScore.ToString();
            ShowRecordPanel();
        }

        time = 5;
        while (time > 0)
        {
            time -= Time.deltaTime;
            yield return null;
        }

        if (isShowRecordPanel)
        {
            HideRecordPanel();
        }

        EquipmentMgr.Instance.ShowLinkEffectTips();
    }

    private void ScoreChange(float num)
    {
        scoreText.text = Mathf.RoundToInt(num).ToString();

        if (isShowRecordPanel)
        {
            // Remaining points to the record, clamped at 0, e.g. history 1000 and score 850 shows
            // 150.
            int disRecord = Mathf.Max(historyScore - Mathf.RoundToInt(num), 0);
            recoredText.text = disRecord.ToString();
        }

        // Slides the panel in once per run when the score reaches 80% of the record, e.g. at 800
        // of 1000.
        if (historyScore > 0 && num >= historyScore * 0.8f && !isPlayedRecordAnimEffect)
        {
            isPlayedRecordAnimEffect = true;
            ShowRecordPanel();
        }

        // Fires once per run, only after the opening 5 s and only when the score strictly exceeds
        // the record.
        if (!isNewRecord && isStartScoreAnimEffect && historyScore > 0 && num > historyScore)
        {
            isNewRecord = true;
            ShowNewRecord();
        }
    }

    private void EnergyChange(int num)
    {
        energyText.text = num.ToString();
    }

    private void ScoreMultipleChange(int num)
    {
        if (preScoreMultiple < num)
        {
            // On an increase the text grows to 1.8x over 0.3 s and the new value and particles
            // appear at full size; a separate tween shrinks it back over 0.2 s after 0.7 s.
            socreMultipleText.transform.DOScale(Vector3.one * 1.8f, 0.3f).SetEase(Ease.OutBack).OnComplete(() =>
            {
                socreMultipleText.text = "X" + num.ToString();
                scoreMultiplePs.Play();
            });
            socreMultipleText.transform.DOScale(Vector3.one, 0.2f).SetEase(Ease.InCirc).SetDelay(0.7f);
        }
        else
        {
            socreMultipleText.text = "X" + num.ToString();
            socreMultipleText.transform.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack);
        }
        preScoreMultiple = num;
    }

    public void GetPropItem(string iconName, int count)
    {
        IconItemShowManager.Instance.ShowItem(iconName, count, null);
    }

    /// <summary>
    /// Slides the treasure column out, shows the treasure flying to treasurePos[posIndex] with
    /// ShowTreasure as its callback, and raises the run's treasure count.
    /// </summary>
    public void GetTreasure(int itemId = 1, int posIndex = 0)
    {
        newTreasurePosIndex = posIndex;

        leftTreasureTran.gameObject.SetActive(true);
        IconItemShowManager.Instance.ShowTreasureItem(treasurePos[posIndex], ShowTreasure, itemId);
        GetTreasureAnimEffect();
        GameData.Instance.treasureCount++;
    }

    private void GetTreasureAnimEffect()
    {
        Transform tf;
        int childCount = leftTreasureTran.childCount;
        for (int i = 0; i < childCount; i++)
        {
            tf = leftTreasureTran.GetChild(i);
            // Each slot starts 0.07 s after the one above, so the fourth starts at 0.21 s.
            tf.DOLocalMoveX(230, 0.4f).SetDelay(i * 0.07f).SetEase(Ease.OutBack);
        }
    }

    private void ShowTreasure()
    {
        List<MainTreasureItem> list = MainTresaure.Instance.mainTreasureItems;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].data.state == MainTreasureState.Buy || list[i].data.state == MainTreasureState.Recycle)
            {
                treasureList[i].gameObject.SetActive(false);
            }
            else
            {
                int itemId = list[i].data.itemId;
                if (itemId == 1)
                {
                    treasureList[i].GetComponent<Image>().sprite = SpriteManager.Instance.GetSpriteByName("icon_treasure");
                }
                else if (itemId == 7)
                {
                    treasureList[i].GetComponent<Image>().sprite = SpriteManager.Instance.GetSpriteByName("icon_largetreasure");
                }
                treasureList[i].gameObject.SetActive(true);
            }
        }

        // treasureList holds the Icon children, so parent is the slot itself.
        treasurePs.transform.position = treasureList[newTreasurePosIndex].parent.position;
        treasurePs.gameObject.SetActive(true);
        // After 1 s the particle is hidden and the column slides back.
        Invoke("HideLeftTreasure", 1);
    }

    private void HideLeftTreasure()
    {
        treasurePs.gameObject.SetActive(false);

        int childCount = leftTreasureTran.childCount;
        for (int i = 0; i < childCount; i++)
        {
            // Only the last child, which has the longest delay, gets the completion callback, so
            // the container is deactivated after every slot has moved.
            if (i == childCount - 1)
            {
                leftTreasureTran.GetChild(i).DOLocalMoveX(0, 0.4f).SetDelay(i * 0.05f).SetEase(Ease.OutBack).OnComplete(HideLeftTreasureCallBack);
            }
            else
            {
                leftTreasureTran.GetChild(i).DOLocalMoveX(0, 0.4f).SetDelay(i * 0.05f).SetEase(Ease.OutBack);
            }
        }
    }

    private void HideLeftTreasureCallBack()
    {
        leftTreasureTran.gameObject.SetActive(false);
    }

    public void OnClickButton(GameObject go)
    {
        // Clicks are ignored without a sound while GetIsFirstEnterGame is true.
        if (PlayerData.Instance.GetIsFirstEnterGame())
        {
            return;
        }
        AudioManager.Instance.PlaySound(SoundName.ButtonClick);
        if (go == goPauseBtn)
        {
            // Pause is blocked while the camera runs its animator follow or the player is dead.
            if (PlayerCamera.Instance.isUsingAnimatorFollowing) return;

            if (PlayerController.Instance.IsDeadState()) return;

            UIManager.Instance.ShowPanel(PanelType.PausePanel);
        }
    }

    private void Update()
    {
        // Keypad keys grant a normal treasure and call GetTreasure with its defaults, or start a
        // prop countdown with 10 as the remaining time.
        if (Input.GetKeyDown(KeyCode.Keypad0))
        {
            PlayerData.Instance.AddNormalTreasureCount(1);
            GetTreasure();
        }

        if (Input.GetKeyDown(KeyCode.Keypad1))
        {
            MagnetCountDown(10);
        }
        if (Input.GetKeyDown(KeyCode.Keypad2))
        {
            AircraftCountDown(10);
        }
        if (Input.GetKeyDown(KeyCode.Keypad3))
        {
            DoubleCoinCountDown(10);
        }
        if (Input.GetKeyDown(KeyCode.Keypad4))
        {
            DoubleScoreCountDown(10);
        }
    }

    public void ShowLinkEffect(string str)
    {
        linkEffectTxt.text = str;
        linkEffectTran.gameObject.SetActive(true);
        // Banner enters from x = 1000, reaches 0 in 0.3 s, holds 1 s, leaves to -1000 in 0.3 s and
        // is then deactivated, about 1.6 s in total.
        linkEffectTran.localPosition = new Vector3(1000, 362, 0);
        Sequence seq = DOTween.Sequence();
        seq.Append(linkEffectTran.DOLocalMoveX(0, 0.3f));
        seq.AppendInterval(1);
        seq.Append(linkEffectTran.DOLocalMoveX(-1000, 0.3f).OnComplete(() =>
        {
            linkEffectTran.gameObject.SetActive(false);
        }));

    }
}
