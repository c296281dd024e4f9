/*
 * Runs the end-of-run results panel. ShowPanel banks the run's energy and score records, starts
 * the optional treasure animation, and then calls InitData, which counts the score and energy up
 * from zero through a tween sequence with the id "ChangeData". While the panel is open, the player
 * can pay keys to double the energy or watch an ad to triple it; either one raises
 * GameData.Instance.EnergyCount and re-targets the count-up. A key-change subscription is added on
 * show and removed on hide. Whenever the panel regains focus, any queued gift popups are shown,
 * one per focus.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameEndingScorePanel : PanelBase
{
    public static GameEndingScorePanel Instance;
    public UIDotweenEffect[] dotweenList;
    public ParticleSystem breakRecordPs;
    public ParticleSystem paiHnagBangPs;
    /// <summary>
    /// Holds the delay each entry in dotweenList had at load, so TreasureAnim can shift it from
    /// this base value each time instead of adding on top of an earlier shift.
    /// </summary>
    private float[] dotweenDelayTimeList;
    public Transform treasureTran;
    public Transform breakRecordTran;
    public Text energyCountText;
    public Text scoreText;
    public Text scoreMultipleText;
    public Text costKeyCountText;
    public Text currentKeyCountText;
    public Text treasureCountText;
    private int scoreCount;
    private int energyCount;
    private int costKeyCount;
    private int currentKeyCount;
    private bool isBreakRecord;
    private bool isDouble;
    public GameObject doubleRewardBtn;
    public GameObject AdvertiseRewardBtn;
    public GameObject rankBtn;

    public GameObject goSandBoxBtn;

    /// <summary>
    /// Each entry maps a pay code to the panel that presents it. Entries are refilled only when the
    /// stack is empty, and they are drained by CheckAutoPopPanel.
    /// </summary>
    private Stack<Dictionary<int, PanelType>> autoPopPanelStack = new Stack<Dictionary<int, PanelType>>();
    public override void InitPanel()
    {
        Instance = this;
        base.InitPanel();
        this.dotweenDelayTimeList = new float[dotweenList.Length];
        for (int i = 0; i < dotweenList.Length; i++)
        {
            this.dotweenDelayTimeList[i] = dotweenList[i].delayTime;
        }

        // When the sandbox button is enabled, the ad button is shrunk to 0.7 and moved so both
        // buttons fit.
        if (BuildSetting.Instance.showSandBoxBtn)
        {
            AdvertiseRewardBtn.GetComponent<RectTransform>().localScale = new Vector3(0.7f,0.7f,0.7f);
            AdvertiseRewardBtn.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-128,-169,0);
            goSandBoxBtn.SetActive(true);
        }
    }


    public void CloseOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.CloseBtClick);
        UIManager.Instance.HidePanel(PanelType.GameEndingScorePanel);
        UIManager.Instance.ShowPanel(PanelType.MaininterfacePanel);
        CharacterShowManager.Instance.ShowCurRoleJumpIn();
    }


    /// <summary>
    /// Costs keys and adds the run's energy again, which doubles what ShowPanel already banked. For
    /// example, a run energy of 120 gives +120 more, a total of 240, and a new cost of 240/60+1 =
    /// 5. With a run energy of 0 the cost is 0, so the key check passes and nothing is added.
    /// </summary>
    public void DoubleEnergyOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.ButtonClick);
        if (PlayerData.Instance.GetPropNum (PropType.Key) >= this.costKeyCount) {
            PlayerData.Instance.ReducePropNum (PropType.Key, this.costKeyCount);
            int addCount =GameData.Instance.EnergyCount;
            PlayerData.Instance.AddPropNum (PropType.Energy, addCount);
            isDouble = true;
            GameData.Instance.EnergyCount *= 2;
            costKeyCount = GameData.Instance.EnergyCount / 60 + 1;
            costKeyCountText.text = costKeyCount.ToString ();
            this.costKeyCountText.transform.parent.gameObject.SetActive (false);
            // While the count-up sequence is still playing, no tween is started here; the
            // sequence's final tween reads the updated total instead.
            if (!DOTween.IsTweening ("ChangeData")) {
                DOTween.To (() => energyCount, x => energyCount = x, GameData.Instance.EnergyCount, 1.5f).OnUpdate (() => {
                    energyCountText.text = "+  " + energyCount;
                });
            }

            PlayerData.Instance.SaveData ();
           
            CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Double_Up,new string[]{"Level",PlayerData.Instance.GetScoreMultiple ().ToString()});
            
        } else {
	        // Not enough keys: the ad switch picks between the key-shortage panel and a key gift
	        // offer.
	        if (AdvertisementControl.Instance.GetSwitch (AdvertisementData.SwitchType.getKey)) {
		        PropNotEnoughPanel.Instance.InitData(PropType.Key);
                UIManager.Instance.ShowPanel(PanelType.PropNotEnoughPanel);
	        } else {
		        PropNotEnoughGift.Instance.ShowGift (PayType.ThreeHundredTwentyFiveKey, null);
	        }
        }
    }

    /// <summary>
    /// Called through PlayerData.Instance.KeyChangeEvent while the panel is shown. It tweens the
    /// displayed key count to the new value over 0.5s, and UpdateKeyCount writes the text on each
    /// step.
    /// </summary>
    private void ChangeKeyCount(int num)
    {
        DOTween.To(() => currentKeyCount, x => currentKeyCount = x,num, 0.5f).OnUpdate(UpdateKeyCount);
    
    }
    private void UpdateKeyCount()
    {
        currentKeyCountText.text = currentKeyCount.ToString();
    }

    /// <summary>
    /// When there is treasure and its guide state is set, the icon grows in after 0.8s. At 1.2s it
    /// shrinks to 0.6 and flies to (-260,-475), then hides. Every UI effect delay is pushed back by
    /// 0.8s, and InitData is invoked after 0.8s, so the score count-up starts once the treasure
    /// appears. Otherwise InitData runs at once.
    /// </summary>
    private void TreasureAnim()
    {
        DOTween.Kill("treasureTran");
        if (GameData.Instance.treasureCount > 0 && PlayerData.Instance.GetUIGuideBuildUpgradeState()) {
        	treasureCountText.gameObject.SetActive (true);
	        treasureCountText.text = GameData.Instance.treasureCount.ToString ();
	        treasureTran.gameObject.SetActive (true);
	        treasureTran.localScale = Vector3.zero;
	        treasureTran.localPosition = Vector3.up * -50;
	        treasureTran.DOScale (Vector3.one, 0.5f).SetDelay (0.8f).SetEase (Ease.OutBack).OnComplete (() => {
		        treasureCountText.gameObject.SetActive (false);
	        });
	        treasureTran.DOScale (Vector3.one * 0.6f, 0.4f).SetDelay (1.2f);
	        treasureTran.DOLocalMove (new Vector3 (-260, -475, 0), 0.4f).SetDelay (1.2f).OnComplete (() => {
		        treasureTran.gameObject.SetActive (false);
	        });
	        for (int i = 0; i < this.dotweenList.Length; i++) {
		        this.dotweenList [i].delayTime = this.dotweenDelayTimeList [i] + 0.8f;
	        }

	        base.Invoke ("InitData", 0.8f);
        } else
        {
            this.InitData();
        }
    }



    /// <summary>
    /// The score is compared with the history and season bests before they are overwritten, so
    /// isBreakRecord reflects this run. The run's energy is added to the player once here; doubling
    /// and the ad reward only add the extra part later.
    /// </summary>
    public override void ShowPanel()
    {
        base.ShowPanel();
		EquipmentMgr.Instance.SetEquipWingEffectInGameEnd();
        EquipmentMgr.Instance.CallLinkEffect(EquipLinkEffectType.Energy);
        EquipmentMgr.Instance.CallLinkEffect(EquipLinkEffectType.Score);
        EquipmentMgr.Instance.SetShowType(EquipPlaneModel.ShowType.GameEndPanel);
        this.TreasureAnim();
        MainBgController.Instance.ShowInGameEndingScorePanel();
        CharacterShowManager.Instance.ShowWin();
        currentKeyCount = PlayerData.Instance.GetPropNum(PropType.Key);
        currentKeyCountText.text = currentKeyCount.ToString();
        PlayerData.Instance.KeyChangeEvent += ChangeKeyCount;
        this.isBreakRecord = false;
        this.breakRecordTran.localScale = Vector3.zero;
        if (GameData.Instance.ScoreCount > PlayerData.Instance.GetScoreHistoryRecord())
        {
            this.isBreakRecord = true;
            PlayerData.Instance.SetScoreHistoryRecord(Mathf.RoundToInt(GameData.Instance.ScoreCount));
        }
        if (GameData.Instance.ScoreCount > PlayerData.Instance.GetSeasonScore())
        {
            PlayerData.Instance.SetSeasonScore(Mathf.RoundToInt(GameData.Instance.ScoreCount));
        }
		PlayerData.Instance.AddPropNum(PropType.Energy, GameData.Instance.EnergyCount);
        
        PlayerData.Instance.SaveData();

        AudioManager.Instance.PauseMusic();
        AudioManager.Instance.PlaySound(SoundName.Win);
        // UI music resumes 2.5s after the win sound, unless a new run has started by then (see
        // DelayPlayerUIMusic).
        Invoke("DelayPlayerUIMusic", 2.5f);
		MainBgController.Instance.skyBg.transform.localPosition = Vector3.zero;
        paiHnagBangPs.gameObject.SetActive(true);
        ADInterface.Instance.SendPointType(ADPointType.LevelEnd);
        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Level_End,new string[]{"Level",PlayerData.Instance.GetScoreMultiple ().ToString()});
        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Level_Check,new string[]{"Count",GameData.Instance.checkPointCount.ToString()});
        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Reborn,new string[]{"Count",GameData.Instance.rebornTimes.ToString()});
        ADInterface.Instance.SendPointType(ADPointType.PassGiftStart);
        SetAdvertiseBtn();
        // Until the open-treasure guide state is set, both reward buttons are hidden, whatever
        // SetAdvertiseBtn chose.
        if (!PlayerData.Instance.GetUIGuideNowOpenTreasureState())
        {
            AdvertiseRewardBtn.SetActive(false);
            doubleRewardBtn.SetActive(false);
        }
        // isDouble is reset only when the key-double button is showing. HidePanel uses it to
        // decide whether to log the double offer as closed.
        if (doubleRewardBtn.activeInHierarchy)
        {
            isDouble = false;
            CollectInfoEvent.SendAdEvent(CollectInfoEvent.EventType.AD_Double_Up, AdEventType.Show, new string[]{"state","Show"});
        }

        MaininterfacePanel.Instance.isHasShowRedPacketBtn = false;
        rankBtn.SetActive(PlayerData.Instance.GetUIGuideRankingState());
		// For new players, the first matching guide stage (1 to 4) logs its level-end event and
		// opens the extra reward panel with that index. Stage 4 also clears the new-player flag
		// and logs the guide as finished.
		if (PlayerData.Instance.GetIsNewPlayer()){
            if (PlayerData.Instance.GetUIGuideFirstStartGameState() && !PlayerData.Instance.GetUIGuideSecondStartGameState())
            {
                GameInfoEvent.SendGameEvent(GameEventType.FirstLevelEnd, new string[]{"CheckPoint_Num",GameData.Instance.checkPointCount.ToString ()});
                StartCoroutine(ShowExtraRewardPanel(1));
            }else if(PlayerData.Instance.GetUIGuideSecondStartGameState() && !PlayerData.Instance.GetUIGuideThirdStartGameState()){
				GameInfoEvent.SendGameEvent(GameEventType.SecondLevelEnd,new string[]{"CheckPoint_Num",GameData.Instance.checkPointCount.ToString ()});
                StartCoroutine(ShowExtraRewardPanel(2));
            }else if(PlayerData.Instance.GetUIGuideThirdStartGameState() && !PlayerData.Instance.GetUIGuideFourthStartGameState()){
				GameInfoEvent.SendGameEvent(GameEventType.ThirdLevelEnd,new string[]{"CheckPoint_Num",GameData.Instance.checkPointCount.ToString ()});
                StartCoroutine(ShowExtraRewardPanel(3));
            }else if(PlayerData.Instance.GetUIGuideFourthStartGameState())
            {
                GameInfoEvent.SendGameEvent(GameEventType.ForthLevelEnd, new string[]{"CheckPoint_Num",GameData.Instance.checkPointCount.ToString ()});
                PlayerData.Instance.SetIsNewPlayer(false);
                GameInfoEvent.SendGameEvent(GameEventType.GuideFinish);
                StartCoroutine(ShowExtraRewardPanel(4));
            }
        }

    }

    IEnumerator ShowExtraRewardPanel(int index)
    {
        yield return null;//解决宝箱引导重复开启引导的问题
        ExtraRewardPanel.Instance.ShowPanel(index);
    }

    /// <summary>
    /// When the stack is empty, the gifts from AutoGiftCheck are pushed in list order. Because it
    /// is a stack, the last gift in the list is shown first. Entries still left are handled on
    /// later focus calls.
    /// </summary>
    public override void CurrentFocusPanel()
    {
        base.CurrentFocusPanel();
        if (autoPopPanelStack.Count == 0) {
            List<Dictionary<int,PanelType>> giftList = AutoGiftCheck.Instance.CheckPopGift();
            if (giftList != null) {
                for (int i = 0; i < giftList.Count; i++) {
                    autoPopPanelStack.Push(giftList[i]);
                }
            }
        }

        CheckAutoPopPanel();
        
    }


    /// <summary>
    /// For each pay code in the top entry, this sets up the confirm panel or the B-bag flag when
    /// they apply, shows the mapped panel, pops one stack entry and logs the code.
    /// </summary>
    private void CheckAutoPopPanel()
    {
        if (autoPopPanelStack.Count > 0) {
            Dictionary<int,PanelType> popPair = autoPopPanelStack.Peek ();
            foreach (int code in popPair.Keys) {
                if (popPair[code] == PanelType.ShopSecondSurePanel) {
                    ShopSecondSurePanel.Instance.InitData(code);
                }

                if (code == PlayerData.Instance.GetBTypeBagPayCode()) {
                    AutoGiftCheck.Instance.SetABCBagFlag(GiftType.BBag);
                }
                UIManager.Instance.ShowPanel (popPair[code]);
                autoPopPanelStack.Pop ();
                AutoGiftCheck.Instance.CollectInfoEventFun (code);
            }

        }
    }

    /// <summary>
    /// An active PlayerController means play has resumed, so the UI background music is not
    /// started.
    /// </summary>
    void DelayPlayerUIMusic()
    {
        if (PlayerController.Instance.gameObject.activeInHierarchy)
        {
            return;
        }
        AudioManager.Instance.PlayMusic(MusicName.UIBackground);
    }

    /// <summary>
    /// The "ChangeData" sequence is killed so its callbacks do not keep writing to hidden text. The
    /// break-record coroutine can be stopped by name because it was started with its string name.
    /// </summary>
    public override void HidePanel()
    {
        base.HidePanel();
        BottomParts.Instance.HidePanel();
        PlayerData.Instance.KeyChangeEvent -= ChangeKeyCount;
        DOTween.Kill("ChangeData");
        StopCoroutine("PlayBreakRecordPs");
        breakRecordPs.gameObject.SetActive(false);
        paiHnagBangPs.gameObject.SetActive(false);
        ADInterface.Instance.SendPointType(ADPointType.PassGiftEnd);
        EquipmentMgr.Instance.HideCurPlane();
        if (!isDouble)
        {
            CollectInfoEvent.SendAdEvent(CollectInfoEvent.EventType.AD_Double_Up, AdEventType.Close, new string[]{"state","Close"});
        }
        // The checkpoint count is cleared only after ShowPanel has reported it.
        GameData.Instance.checkPointCount = 0;
    }

    /// <summary>
    /// Resets the on-screen counters to zero before the count-up. The key cost rises by one per 60
    /// energy through integer division: an energy of 150 costs 150/60+1 = 3 keys, and an energy of
    /// 0 costs 0.
    /// </summary>
    public void InitData()
    {
        this.scoreCount = 0;
        scoreText.text = scoreCount.ToString();
        this.energyCount = 0;
        energyCountText.text = "+  " + energyCount;
        this.scoreMultipleText.text = "X" + PlayerData.Instance.GetScoreMultiple();
		this.costKeyCount =  GameData.Instance.EnergyCount == 0 ? 0 : GameData.Instance.EnergyCount / 60 + 1;
		this.costKeyCountText.text = this.costKeyCount.ToString();
        this.costKeyCountText.transform.parent.gameObject.SetActive(true);
		ChangeData ();

    }


	/// <summary>
	/// The score counts up for 0.8s after a 0.6s delay, then fires BreakRecordAnim. After that, the
	/// energy counts up for 0.8s. The "ChangeData" id lets the reward handlers detect the running
	/// sequence and lets HidePanel stop it.
	/// </summary>
	private void ChangeData ()
	{
		Sequence mySequence = DOTween.Sequence ();
		mySequence.Append (DOTween.To (() => scoreCount, x => scoreCount = x, Mathf.RoundToInt(GameData.Instance.ScoreCount), 0.8f).OnUpdate (() => {
			scoreText.text = scoreCount.ToString ();
		}).SetDelay (0.6f).OnComplete (BreakRecordAnim));
		mySequence.Append (DOTween.To (() => energyCount, x => energyCount = x, GameData.Instance.EnergyCount, 0.8f).OnUpdate (() => {
			energyCountText.text = "+  " + energyCount;

		}));
		mySequence.SetId ("ChangeData");
		// A multiplier taken during the count-up skips its own tween, so the energy then counts on
		// to the multiplied total.
		mySequence.OnComplete (() => DOTween.To (() => energyCount, x => energyCount = x, GameData.Instance.EnergyCount, 1.5f).OnUpdate (() => {
			energyCountText.text = "+  " + energyCount;
		}));
		mySequence.Play ();
	}

    /// <summary>
    /// Runs when the score count-up finishes. The record badge pops in only if ShowPanel found a
    /// new best, and the particles follow 0.2s later.
    /// </summary>
    private void BreakRecordAnim()
    {
        if (this.isBreakRecord)
        {
            this.breakRecordTran.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack);
            StartCoroutine("PlayBreakRecordPs");
        }
    }

    IEnumerator PlayBreakRecordPs()
    {
        yield return new WaitForSeconds(0.2f);
        breakRecordPs.gameObject.SetActive(true);
    }
    
    public void RankingOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.ButtonClick);
        
        UIManager.Instance.HidePanel(PanelType.GameEndingScorePanel );
        UIManager.Instance.ShowPanel(PanelType.RankingPanel);
    }

    public void SandBoxBtnOnclick()
    {
        GameInfoEvent.SendGameEvent(GameEventType.SandBox);
    }

    /// <summary>
    /// Exactly one reward button is active: the ad button when the game-end ad switch is on, and
    /// the key-double button otherwise.
    /// </summary>
    private void SetAdvertiseBtn()
    {
        bool show = AdvertisementControl.Instance.GetSwitch(AdvertisementData.SwitchType.gameEnd);
        doubleRewardBtn.SetActive(!show);
        AdvertiseRewardBtn.SetActive(show);
    }

    public void AdvertiseBtnOnClick()
    {
        AdvertisementControl.Instance.ShowAdvertisement(AdvertisementData.SwitchType.gameEnd,AdvertiseFinish);
        CollectInfoEvent.SendAdEvent(CollectInfoEvent.EventType.AD_Double_Up, AdEventType.Click, new string[]{"state","Click"});
    }
    

    /// <summary>
    /// A successful ad triples the run energy. For example, a run energy of 100 becomes 300, and
    /// the player gets +200 on top of the 100 banked in ShowPanel. If the energy was already
    /// doubled to 200, it becomes 600 and the player gets +400.
    /// </summary>
    public void AdvertiseFinish(bool isSuccess)
    {
        if (!isSuccess)
            return;
        
        // The ad switch is checked again after a successful ad, so the buttons reflect its current
        // state; the ad button then hides, since its triple is taken once a run.
        SetAdvertiseBtn();
        AdvertiseRewardBtn.SetActive(false);
        isDouble = true;
        int runEnergy = GameData.Instance.EnergyCount;
        GameData.Instance.EnergyCount *= 3;
        PlayerData.Instance.AddPropNum(PropType.Energy, runEnergy *2);
        this.costKeyCountText.transform.parent.gameObject.SetActive(false);
        // Same rule as in DoubleEnergyOnClick: the running sequence's final tween picks up the new
        // total.
        if (!DOTween.IsTweening("ChangeData"))
        {
            DOTween.To(() => energyCount, x => energyCount = x, GameData.Instance.EnergyCount, 1.5f).OnUpdate(() =>
            {
                energyCountText.text = "+  " + energyCount;

            });
        }
        PlayerData.Instance.SaveData();
    }
}
