/*
 * Runs the game's main menu screen. It wires button clicks, shows the best score and score
 * multiplier, lets the player step between building scenes with the left and right arrows, and
 * decides which gift, sign-in, ad and red-packet buttons appear. ShowPanel either hands control to
 * one new-player guide step or lays out the full menu. CurrentFocusPanel fills a stack of pending
 * pop-up panels, and CheckAutoPopPanel opens them from the top. Scene selection runs through the
 * SelectSceneIndex setter, and the unlock overlay reads its cost from BuildingDetailPanel's
 * current building. Several coroutines are started and stopped by name: the multiplier animation,
 * the floating red packet and an idle timer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DragonBoatPlugin;
using OutGameScript;
using UISample;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class MaininterfacePanel : PanelBase
{
    /// <summary>
    /// Assigned at the start of InitPanel, so code that reads it before InitPanel has run gets
    /// null.
    /// </summary>
    public static MaininterfacePanel Instance;     
	//设置按钮
	public GameObject goSettingBtn;
    //任务按钮
    public GameObject goDailyTaskBtn;
	//角色信息按钮
	public GameObject goCharacterDetailBtn;
    //箭头按钮
    public GameObject goLeftBtn;
    public GameObject goRightBtn;
    //月卡按钮
    public GameObject MonthCardGiftBtn;
    //强化按钮
    public GameObject goChangXiangGiftBtn;
    //红包按钮
    public GameObject goRedPacketBtn;
	//签到按钮
	public GameObject goSignWeekBtn;
    //邮箱按钮
    public GameObject goMailBoxBtn;
    //解锁建筑物信息界面
    public GameObject UnlockBuildObj;
    //限时礼包按钮
    public GameObject LimitTimeGiftObj;
    //任务提示区
    public GameObject taskTipObj;
    //签到提示按钮
    public GameObject signWeekTipObj;
    //邮箱提示按钮
    public GameObject mailBoxTipObj;
    //排行榜按钮
    public GameObject goRankBtn;
    //开始游戏按钮
    public GameObject startGameBtnGO;
    //商城按钮
    public GameObject goShopBtn;
    //新挂载部件
    public Transform newEquipItemContainer;

    /// <summary>
    /// OnClickButton ignores the character detail button while this is false, and in that case it
    /// returns before the click sound plays.
    /// </summary>
    [HideInInspector]
    public bool isCanOnclickCharacter = true;
    /// <summary>
    /// The starting value of 10 is replaced by ShowUnlockBuildPanel with the cost of the selected
    /// building. UnlockBuildOnClick, SuccessUnlockBuild and UnlockBaseAdFinish all use whatever
    /// value was last loaded.
    /// </summary>
    private int unlockBuildingCostCount = 10;
    /// <summary>
    /// Filled once in InitPanel from the children of newEquipItemContainer, in child order.
    /// RefreshNewEquipItem writes the plane into slot 0 and the wing into the next slot, so it
    /// needs two children when both are found.
    /// </summary>
    private List<NewEquipItem> newEquipItemList = new List<NewEquipItem>();

    /// <summary>
    /// Only read in this class. When it is true, SetRedPacketBtn keeps the red packet hidden and
    /// its float animation stopped.
    /// </summary>
    public bool isHasShowRedPacketBtn;

    /// <summary>
    /// Each entry maps an id (a pay code, or a negative marker such as -200 or -90) to the panel to
    /// open. Because this is a stack, the entry pushed last in CurrentFocusPanel is the first one
    /// CheckAutoPopPanel opens.
    /// </summary>
    private readonly Stack<Dictionary<int,PanelType>> autoPopPanelStack = new Stack<Dictionary<int, PanelType>>();

    //红包按钮移动范围（x轴）
    private float boardX = 200f;
    //y轴底部边界坐标
    private float boardDown = 120f;
    //y轴顶部边界坐标
    private float boardUp = 480f;
    //运动速度
    private float moveSpeed = 200f;
    //运动方向
    Vector3 moveDirection = new Vector3(1, 1, 0);

    #region parts

    //角色 建筑物信息界面
    public UIDotweenEffect headContainerEffct;

    //顶部UI
    public Text scoreText;
    public Text scoreMultipleText;
    public Text unlockBuildingCostText;
    /// <summary>
    /// scoreChangeText and scoreChangeParticle are shown only while IEScoreMultipleChange runs.
    /// HidePanel switches both off if it interrupts the animation.
    /// </summary>
    public Text scoreChangeText;
    public ParticleSystem scoreChangeParticle;
    public Image unlockIcon;

    /// <summary>
    /// SetAdvertiseBtn shows this only when the adBtn switch and BuildSetting.isOpenFreeAdvertise
    /// are both on. TransparentAdvertiseBtn depends on the switch alone.
    /// </summary>
    public GameObject AdvertiseBtn;

    public GameObject TransparentAdvertiseBtn;

    /// <summary>
    /// Loaded together with unlockBuildingCostCount in ShowUnlockBuildPanel and spent by
    /// SuccessUnlockBuild.
    /// </summary>
    private PropType unlockBuildingCostType;

    #endregion

    #region 挖坑

    //当前建筑物按钮 
    public Text unlockBuildingName;
    public Text unlockBuildingTitle;

    #endregion

    /// <summary>
    /// The number of data rows in BuildingData, loaded in InitData. Scene indices here run from 1
    /// to this value, and the setter clamps against it.
    /// </summary>
    private int buildingCount;

    private int selectSceneIndex;

    /// <summary>
    /// The setter stores the value and calls SetLeftRightBtn before any clamping, so that call sees
    /// the raw value. It then clamps the field to the range 1 to buildingCount and decides which
    /// arrows are visible. For example, with buildingCount 5, a value of 5 shows only the left
    /// arrow and a value of 3 shows both.
    /// </summary>
    public int SelectSceneIndex
    {
        get
        {
            return selectSceneIndex;
        }
        set
        {
            selectSceneIndex = value;
            SetLeftRightBtn(selectSceneIndex);
            // Until the ranking guide state is set, both arrows stay hidden. The early return also
            // skips the clamping below.
            bool isOpenStage = PlayerData.Instance.GetUIGuideRankingState();
            if (isOpenStage == false)
            {
                goLeftBtn.SetActive(isOpenStage);
                goRightBtn.SetActive(isOpenStage);
                return;
            }
            if (selectSceneIndex <= 1)
            {
                selectSceneIndex = 1;
                goLeftBtn.SetActive(false);
                // The slide-in effect plays only when an arrow goes from hidden to shown, so an
                // arrow that is already visible does not animate again on every refresh.
                if (!goRightBtn.activeInHierarchy)
                {
                    goRightBtn.SetActive(true);
                    goRightBtn.GetComponent<UIDotweenEffect>().DotweenEffectPlay();
                }
            }
            else if (selectSceneIndex >= buildingCount)
            {
                selectSceneIndex = buildingCount;
                if (!goLeftBtn.activeInHierarchy)
                {
                    goLeftBtn.SetActive(true);
                    goLeftBtn.GetComponent<UIDotweenEffect>().DotweenEffectPlay();
                }
                goRightBtn.SetActive(false);
            }
            else
            {
                if (!goLeftBtn.activeInHierarchy)
                {
                    goLeftBtn.SetActive(true);
                    goLeftBtn.GetComponent<UIDotweenEffect>().DotweenEffectPlay();
                }
                if (!goRightBtn.activeInHierarchy)
                {
                    goRightBtn.SetActive(true);
                    goRightBtn.GetComponent<UIDotweenEffect>().DotweenEffectPlay();
                }
            }
        }
    }

    /// <summary>
    /// Assigning the field back to the property re-runs the setter's positioning and visibility
    /// logic without changing the selection.
    /// </summary>
    private void RefreshLeftRightBtnShow()
    {
        SelectSceneIndex = selectSceneIndex;
    }

    #region icon闪光跟动作相关

    /// <summary>
    /// Every path through this method leaves MonthCardGiftBtn inactive. ShowPanel switches it on
    /// later from isShowMonthCardGiftBtn, which is set true only on the LianTong platform. If the
    /// month-card button state is false, the method returns before that flag is touched. The rest
    /// chooses which of the child objects BeforeGetBtn and AfterGetBtn is active.
    /// </summary>
    private void SetMonthCardGiftBtn()
    {
        if (!PlayerData.Instance.GetMonthCardGiftBtnState())
        {
            MonthCardGiftBtn.SetActive(false);
            return;
        }
        MonthCardGiftBtn.SetActive(false);

        if(PlatformSetting.Instance.PlatformType == PlatformItemType.LianTong)
        {
            isShowMonthCardGiftBtn = true;
        }
        else
        {
            isShowMonthCardGiftBtn = false;
            MonthCardGiftBtn.SetActive(false);
        }

        // On platforms other than LianTong with the ShenHe pay version, the child objects keep
        // whatever state they already had.
        if (PlatformSetting.Instance.PlatformType != PlatformItemType.LianTong && PlatformSetting.Instance.PayVersionType == PayVersionItemType.ShenHe)
        {
            return;
        }
        if (PlayerData.Instance.GetMonthCardGiftState())
        {
            // The current month number is compared with the stored purchase month. When they
            // differ, auto-renew clears the monthly reward flag and shows AfterGetBtn. Without
            // auto-renew, the card state itself is cleared and BeforeGetBtn is shown.
            if (DateTime.Now.Month!= PlayerData.Instance.GetBuyMonthCardDate())
            {
                if (PlayerData.Instance.GetMonthCardGiftAutoRenewState())
                {
                    PlayerData.Instance.SetMonthCardGiftRewardsState(false);
                    MonthCardGiftBtn.transform.Find("BeforeGetBtn").gameObject.SetActive(false);
                    MonthCardGiftBtn.transform.Find("AfterGetBtn").gameObject.SetActive(true);
                }
                else
                {
                    PlayerData.Instance.SetMonthCardGiftState(false);
                    MonthCardGiftBtn.transform.Find("BeforeGetBtn").gameObject.SetActive(true);
                    MonthCardGiftBtn.transform.Find("AfterGetBtn").gameObject.SetActive(false);
                }
            }
            else
            {
                MonthCardGiftBtn.transform.Find("BeforeGetBtn").gameObject.SetActive(false);
                MonthCardGiftBtn.transform.Find("AfterGetBtn").gameObject.SetActive(true);
            }
        }
        else
        {
            MonthCardGiftBtn.transform.Find("BeforeGetBtn").gameObject.SetActive(true);
            MonthCardGiftBtn.transform.Find("AfterGetBtn").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The flag is true only when GetIsShowedChangXiangGift is true and GetChangXiangGiftState is
    /// false. Otherwise the button is hidden at once, and ShowPanel uses the flag to decide whether
    /// to show it.
    /// </summary>
    private void SetChangXiangGiftBtn()
    {
        if( PlayerData.Instance.GetIsShowedChangXiangGift()&&!PlayerData.Instance.GetChangXiangGiftState())
        {
            isShowChangXiangGiftBtn = true;
        }
        else
        {
            isShowChangXiangGiftBtn = false;
            goChangXiangGiftBtn.SetActive(false);
        }
    }

    #endregion

    #region 初始化信息
    /// <summary>
    /// Only these four buttons route through OnClickButton. The other public click methods in this
    /// class are not registered here.
    /// </summary>
    public override void InitPanel()
    {
        Instance = this;
        base.InitPanel();
        EventTriggerListener.Get(goSettingBtn).onClick = OnClickButton;
	    EventTriggerListener.Get(goCharacterDetailBtn).onClick = OnClickButton;
        EventTriggerListener.Get(goDailyTaskBtn).onClick = OnClickButton;
	    EventTriggerListener.Get(goMailBoxBtn).onClick = OnClickButton;

        InitData();
        SetMonthCardGiftBtn();
	    SetChangXiangGiftBtn();

        // The list is appended to on each call, so the slots are collected once, at the time
        // InitPanel runs.
        for (int i = 0; i < newEquipItemContainer.childCount; i++)
        {
            newEquipItemList.Add(newEquipItemContainer.GetChild(i).GetComponent<NewEquipItem>());
        }
    }

    private void InitData()
    {
        // buildingCount has to be set before SelectSceneIndex is assigned, because the setter
        // clamps against it.
        buildingCount = BuildingData.Instance.GetDataRow();
        SelectSceneIndex = PlayerData.Instance.GetSelectScene();
        scoreText.text = "最高分 " + PlayerData.Instance.GetScoreHistoryRecord();
        scoreMultipleText.text = "X" + PlayerData.Instance.GetScoreMultiple();
        // After this subscription, each score change event rewrites the best-score label through
        // ScoreChange.
        PlayerData.Instance.ScoreChangeEvent += ScoreChange;
    }

    private void ScoreChange(int score)
    {
        scoreText.text = "最高分 " + score;
    }

    /// <summary>
    /// New players get no multiplier animation. The coroutine is started by name so that HidePanel
    /// can stop it with the same string.
    /// </summary>
    public void ScoreMultipleChangeAnim()
    {
        if (!PlayerData.Instance.GetIsNewPlayer())
        {
            StartCoroutine("IEScoreMultipleChange");
        }
    }

    /// <summary>
    /// The sequence waits 0.8 s, then shows the pop-up text with a sound and an effect. After 1 s
    /// it swaps the text for particles. After 1.1 s more it updates and enlarges the label to 1.6x.
    /// After 0.5 s it turns the particles off and scales the label back over 0.3 s, then clears the
    /// flag 0.3 s later, 3.7 s in all.
    /// </summary>
    private IEnumerator IEScoreMultipleChange()
    {
        isScoreMultipleChanging = true;
        // The pop-up text shows the new multiplier right away. scoreMultipleText keeps its
        // previous text until the particle stage has played.
        scoreChangeText.text = "X" + PlayerData.Instance.GetScoreMultiple();
        yield return new WaitForSeconds(0.8f);
        scoreChangeText.gameObject.SetActive(true);
        AudioManager.Instance.PlaySound(SoundName.ScoreMultiAdd);
        scoreChangeText.GetComponent<UIDotweenEffect>().DotweenEffectPlay();
        yield return new WaitForSeconds(1f);
        scoreChangeText.gameObject.SetActive(false);
        scoreChangeParticle.gameObject.SetActive(true);
        scoreChangeParticle.Play();
        yield return new WaitForSeconds(1.1f);
        scoreMultipleText.text = "X" + PlayerData.Instance.GetScoreMultiple();
        scoreMultipleText.transform.DOScale(Vector3.one * 1.6f, 0.3f);
        yield return new WaitForSeconds(0.5f);
        scoreChangeParticle.gameObject.SetActive(false);
        scoreMultipleText.transform.DOScale(Vector3.one, 0.3f);
        yield return new WaitForSeconds(0.3f);
        isScoreMultipleChanging = false;
    }

    #endregion

    #region 箭头按钮相关
    /// <summary>
    /// Both arrow effects are reset before the index changes, so the setter can replay a slide-in.
    /// The building detail panel and the 3D upgrade controller each step to the previous entry in
    /// parallel with the index.
    /// </summary>
    public void LeftSwitchSceneOnClick()
    {
        goLeftBtn.GetComponent<UIDotweenEffect>().Reset();
        goRightBtn.GetComponent<UIDotweenEffect>().Reset();
        SelectSceneIndex--;
        PlayerCamera.Instance.ShowChangeScenePS();
        BuildingDetailPanel.Instance.SelectPre();
        BuildingUpgrade3DController.Instance.SelectPre();
        CharacterShowManager.Instance.HideCurRoleShowParticle();
        AudioManager.Instance.PlaySound(SoundName.SwitchScene);
    }

    /// <summary>
    /// Mirrors the left arrow, but moves every selector one scene forward.
    /// </summary>
    public void RightSwitchSceneOnClick()
    {
        goLeftBtn.GetComponent<UIDotweenEffect>().Reset();
        goRightBtn.GetComponent<UIDotweenEffect>().Reset();
        SelectSceneIndex++;
        PlayerCamera.Instance.ShowChangeScenePS();
        BuildingDetailPanel.Instance.SelectNext();
        BuildingUpgrade3DController.Instance.SelectNext();
        CharacterShowManager.Instance.HideCurRoleShowParticle();
        AudioManager.Instance.PlaySound(SoundName.SwitchScene);
    }


    #endregion


    #region 面板基本逻辑

    /// <summary>
    /// Because &amp;&amp; binds tighter than ||, the last clause means the equipment guide is
    /// unfinished and equipment tips are showing. When any clause holds, only one guide step is
    /// shown and the normal menu layout is skipped. The analytics, camera and ad calls after the
    /// if/else run in both cases.
    /// </summary>
    public override void ShowPanel ()
    {
        // 新手引导条件触发
        if (!PlayerData.Instance.GetUIGuideFirstStartGameState() ||
                !PlayerData.Instance.GetUIGuideSecondStartGameState() || !PlayerData.Instance.GetUIGuideThirdStartGameState() || !PlayerData.Instance.GetUIGuideFourthStartGameState() ||
                !PlayerData.Instance.GetGuideEquipmentState() && EquipmentPanel.Instance.IsShowEquipTips())
        {
            // The branches are tested in order, so the earliest unmet step wins. For example, with
            // the first start-game step done and the second not done, SecondStartGame is shown
            // even if later steps are also unfinished.
            if (!PlayerData.Instance.GetUIGuideFirstStartGameState())
            {
                UIGuide.Instance.Show(GuideStep.FirstEnterStartGame);
            }
            else if (PlayerData.Instance.GetUIGuideFirstStartGameState() && !PlayerData.Instance.GetUIGuideSecondStartGameState())
            {
                UIGuide.Instance.Show(GuideStep.SecondStartGame);
            }
            else if (PlayerData.Instance.GetUIGuideEnterTreasureState() &&
                     (!PlayerData.Instance.GetUIGuideOpenTreasureState() || !PlayerData.Instance.GetUIGuideNowOpenTreasureState()))
            {
                UIGuide.Instance.Show(GuideStep.OpenTreasure);
            }
            else if (PlayerData.Instance.GetUIGuideNowOpenTreasureState() && !PlayerData.Instance.GetUIGuideCharacterUpgradeState())
            {
                // Hides the task, character, limited-time gift and ChangXiang buttons before the
                // character-upgrade guide is shown.
                HideButton();
                UIGuide.Instance.Show(GuideStep.EnterCharacterUpgrade);
            }
            else if (PlayerData.Instance.GetUIGuideSecondStartGameState() && !PlayerData.Instance.GetUIGuideThirdStartGameState())
            {
                UIGuide.Instance.Show(GuideStep.ThirdStartGame);
            }
            else if (PlayerData.Instance.GetUIGuideSecondEnterTreasureState() && !PlayerData.Instance.GetUIGuideSecondOpenTreasureState())
            {
                UIGuide.Instance.Show(GuideStep.SecondOpenTreasure);
            }
            else if (!PlayerData.Instance.GetUIGuideSecondBuildUpgradeState() && PlayerData.Instance.GetUIGuideSecondOpenTreasureState())
            {
                UIGuide.Instance.Show(GuideStep.SecondEnterBuildUpgrade);
            }
            else if (PlayerData.Instance.GetUIGuideThirdStartGameState() && !PlayerData.Instance.GetUIGuideFourthStartGameState())
            {
                UIGuide.Instance.Show(GuideStep.FourthStartGame);
            }
            else if (!PlayerData.Instance.GetGuideEquipmentState() && EquipmentPanel.Instance.IsShowEquipTips())
            {
                UIGuide.Instance.Show(GuideStep.ClickEquipmentBtn);
            }
        }
        else
        {
            SetButtonPosition();

            BottomParts.Instance.ShowPanel();
            startGameBtnGO.SetActive(true);
            goDailyTaskBtn.SetActive(true);
            LimitTimeGiftObj.SetActive(true);
            // The hidden shop button's position is reused for the weekly sign-in button. The ad
            // button is moved to where the limited-time gift object sits.
            goShopBtn.SetActive(false);
	        goSignWeekBtn.transform.localPosition = goShopBtn.transform.localPosition;
            AdvertiseBtn.transform.localPosition = LimitTimeGiftObj.transform.localPosition;
            // The month card and ChangXiang buttons are switched on only here, from flags that are
            // computed once during InitPanel.
            if (isShowMonthCardGiftBtn)
            {
                MonthCardGiftBtn.SetActive(true);
            }
            if (isShowChangXiangGiftBtn)
            {
                goChangXiangGiftBtn.SetActive(true);
            }
            // The sandbox button follows the build setting here, but the new-player branch below
            // hides it again.
            goSandBoxBtn.SetActive(BuildSetting.Instance.showSandBoxBtn);
            PropertyDisplayPanel.Instance.ShowPanel();
            base.ShowPanel();
            RefreshLeftRightBtnShow();
            EquipmentMgr.Instance.ShowCurPlane();
            EquipmentMgr.Instance.SetShowType(EquipPlaneModel.ShowType.MainInterface);
        }
        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.UI_Main, "Level",
            PlayerData.Instance.GetScoreMultiple().ToString());
        GameInfoEvent.SendGameEvent(GameEventType.BackToMainUI);
        MainBgController.Instance.ShowInMainPanel();
        PlayerCamera.Instance.SetCameraType(PlayerCamera.CameraType.SceneShow);
        ADInterface.Instance.SendPointType(ADPointType.MainStart);
        // New players get no ad, transparent ad, red packet or sandbox buttons. Other players have
        // these recalculated, and the arrows are refreshed once more.
        if (PlayerData.Instance.GetIsNewPlayer())
        {
            AdvertiseBtn.SetActive(false);
            TransparentAdvertiseBtn.SetActive(false);
            goRedPacketBtn.SetActive(false);
            goSandBoxBtn.SetActive(false);
        }
        else
        {
            SetAdvertiseBtn();
            SetRedPacketBtn();
            RefreshLeftRightBtnShow();
        }
        goSignWeekBtn.SetActive(!PlayerData.Instance.IsSignWeekUnuse());
        goRankBtn.SetActive(PlayerData.Instance.GetUIGuideRankingState());
        // Restarts the idle timer only while the object is active, because Unity cannot start a
        // coroutine on an inactive GameObject.
        if (gameObject.activeSelf)
        {
            StopCoroutine("VideoADShowCountTime");
            StartCoroutine("VideoADShowCountTime");
        }
    }

    #region 引导随后出现alert框
    /// <summary>
    /// The stack is refilled only when it is empty, so entries still pending from an earlier focus
    /// are not pushed twice. The push order is month card, auto gifts, daily sign, weekly sign,
    /// then version info, so version info is opened first and the month card last.
    /// </summary>
    public override void CurrentFocusPanel()
    {
        base.CurrentFocusPanel();
        
        if(autoPopPanelStack.Count ==0)
        {
            // Queued when the month card is owned but its reward flag is not yet set.
            if (PlayerData.Instance.GetMonthCardGiftState()&&!PlayerData.Instance.GetMonthCardGiftRewardsState())
            {
                Dictionary<int, PanelType> monthGiftPopDic = new Dictionary<int, PanelType>()
                {
                    {-200,PanelType.MonthCardGiftRewardPanel},
                };
                autoPopPanelStack.Push(monthGiftPopDic);
            }

            // CheckPopGift may return null. Its entries are pushed in list order, so the last gift
            // in the list opens first among them.
            List<Dictionary<int, PanelType>> giftList = AutoGiftCheck.Instance.CheckPopGift();
            if (giftList != null)
            {
                for (int i = 0; i < giftList.Count; i++)
                {
                    autoPopPanelStack.Push(giftList[i]);
                }
            }

            if (!PlayerData.Instance.GetCurrentDaySignState()&&PlayerData.Instance.GetUIGuideRankingState()&&!PlayerData.Instance.GetIsNewPlayer())
            {

                Dictionary<int, PanelType> signPopDic = new Dictionary<int, PanelType>()
                {
                    {-90,PanelType.SignPanel},
                };
                autoPopPanelStack.Push(signPopDic);
            }
		    // hasShowSignWeekPanel limits the weekly sign-in pop-up to once for as long as this
		    // panel object exists. The daily sign check above has no such guard.
		    if (!hasShowSignWeekPanel&&!PlayerData.Instance.IsSignWeekStop()&&!PlayerData.Instance.GetWeekCurrentDaySignState()&&PlayerData.Instance.GetUIGuideRankingState()&&!PlayerData.Instance.GetIsNewPlayer())
		    {
				hasShowSignWeekPanel = true;
				Dictionary<int, PanelType> signPopDic = new Dictionary<int, PanelType>()
				{
					{-150,PanelType.SignWeekPanel},
				};
				autoPopPanelStack.Push(signPopDic);
			}



            // Guarded by isShowVersionInfoPanel, so the version info panel is queued at most once.
            if (!isShowVersionInfoPanel&&isCanShowVersionInfoPanel)
            {
                isShowVersionInfoPanel = true;

                Dictionary<int, PanelType> versionInfoPopDic = new Dictionary<int, PanelType>()
                {
                    {-100,PanelType.VersionInfoPanel},
                };
                autoPopPanelStack.Push(versionInfoPopDic);
            }
        }
        CheckAutoPopPanel();
        // The task tip is re-evaluated on every focus, after the pop-up has been opened.
        taskTipObj.SetActive(CheckTaskTip());
    }

    /// <summary>
    /// 检查自动弹框
    /// </summary>
    private void CheckAutoPopPanel()
    {
        if (autoPopPanelStack.Count>0)
        {
            // Opens only the top entry. For each key it prepares ShopSecondSurePanel when that is
            // the target, sets the A or C bag flag when the id matches those pay codes, shows the
            // panel, pops the stack and sends analytics. The dictionaries built in
            // CurrentFocusPanel hold one key each, so each call opens one of them.
            Dictionary<int, PanelType> popPair = autoPopPanelStack.Peek();
            foreach (int itemId in popPair.Keys)
            {
                if (popPair[itemId] == PanelType.ShopSecondSurePanel)
                {
                    // The confirm panel receives the item id before UIManager shows it.
                    ShopSecondSurePanel.Instance.InitData(itemId);
                }
                if (itemId == PlayerData.Instance.GetATypeBagPayCode())
                {
                    AutoGiftCheck.Instance.SetABCBagFlag(GiftType.ABag);
                }
                else if (itemId == PlayerData.Instance.GetCTypeBagPayCode())
                {
                    AutoGiftCheck.Instance.SetABCBagFlag(GiftType.CBag);
                }
                UIManager.Instance.ShowPanel(popPair[itemId]);
                autoPopPanelStack.Pop();            
                AutoGiftCheck.Instance.CollectInfoEventFun(itemId);    
            }
        }
    }


    #endregion
    /// <summary>
    /// Called by ShowPanel ahead of the character-upgrade guide step.
    /// </summary>
    public void HideButton()
    {
        goDailyTaskBtn.SetActive(false);
        goCharacterDetailBtn.SetActive(false);
        LimitTimeGiftObj.SetActive(false);
	    goChangXiangGiftBtn.SetActive(false);
	}
    /// <summary>
    /// Runs when this panel is shown again. If the character jumped in (the character or equipment
    /// buttons do that), it jumps back out, and the arrows are placed for the current scene's lock
    /// state.
    /// </summary>
    public override void ShowPanelCallBack()
    {
        
        PropertyDisplayPanel.Instance.ShowPanel();
        base.ShowPanelCallBack();
        EquipmentMgr.Instance.ShowCurPlane();
        EquipmentMgr.Instance.SetShowType(EquipPlaneModel.ShowType.MainInterface);
        if (CharacterShowManager.Instance.isCurRoleJumpIn)
        {
            CharacterShowManager.Instance.ShowCurRoleJumpOut();
        }
        SetLeftRightBtn(selectSceneIndex);
    }

    /// <summary>
    /// Besides the hide steps, this cleans up an interrupted multiplier animation. It stops the
    /// coroutine, kills the label tween, hides the effects and leaves the label showing the current
    /// multiplier at scale 1. It also hides three guide steps, the red packet and its float, and
    /// the start button.
    /// </summary>
    public override void HidePanel()
    {
        PropertyDisplayPanel.Instance.HidePanel();
        ADInterface.Instance.SendPointType(ADPointType.MainEnd);
        CharacterShowManager.Instance.CurRoleIdle();
        EquipmentMgr.Instance.HideCurPlane();
        base.HidePanel();       
        goCharacterDetailBtn.SetActive(false);
        BottomParts.Instance.HidePanel();
        if (isScoreMultipleChanging || DOTween.IsTweening(scoreMultipleText.transform))
        {
            
            StopCoroutine("IEScoreMultipleChange");
            DOTween.Kill(scoreMultipleText.transform);
            scoreChangeParticle.gameObject.SetActive(false);
            scoreChangeText.gameObject.SetActive(false);
            scoreMultipleText.text = "X" + PlayerData.Instance.GetScoreMultiple();
            scoreMultipleText.transform.localScale = Vector3.one;
            isScoreMultipleChanging = false;
        }
        if (UIGuide.Instance.curGuideStep == GuideStep.EnterCharacterUpgrade)
        {
            UIGuide.Instance.Hide(GuideStep.EnterCharacterUpgrade);
        }
        if (UIGuide.Instance.curGuideStep == GuideStep.Ranking)
        {
            UIGuide.Instance.Hide(GuideStep.Ranking);
        }
        if (UIGuide.Instance.curGuideStep == GuideStep.HomeStartHand)
        {
            UIGuide.Instance.Hide(GuideStep.HomeStartHand);
        }
        goRedPacketBtn.SetActive(false);
        StopCoroutine("FloatGiftAnim");
        startGameBtnGO.SetActive(false);
    }
    #endregion

    #region 部分隐藏、显示顶部底部
    public void HideTopAndBottom()
    {
        // The header is deactivated only after its rewind effect finishes, through the completion
        // callback.
        headContainerEffct.DotweenEffectRewind(() => { headContainerEffct.gameObject.SetActive(false); });
        BottomParts.Instance.HidePanel();
        ShowUnlockBuildPanel();
        goCharacterDetailBtn.SetActive(false);
        ADInterface.Instance.SendPointType(ADPointType.MainHideTopAndBottom);
    }

    /// <summary>
    /// Reverses HideTopAndBottom: the header plays back in, the bottom bar returns and the unlock
    /// overlay is rewound away.
    /// </summary>
    public void ShowTopAndBottom()
    {
        headContainerEffct.gameObject.SetActive(true);
        headContainerEffct.DotweenEffectPlay();
        BottomParts.Instance.ShowPanel();
        HideUnlockBuildPanel();
        ADInterface.Instance.SendPointType(ADPointType.MainShowTopAndBottom);
    }
    #endregion

    #region 界面左右按钮动画设置

    /// <summary>
    /// 移动界面左右召唤按钮
    /// </summary>
    /// <param name="buildingIndex"></param>
    private void SetLeftRightBtn(int buildingIndex)
    {
        // buildingIndex starts at 1, so the unlock state is read at buildingIndex - 1; scene 1
        // reads entry 0. A state of 0 counts as locked. Locked scenes put the arrows at y 290 and
        // unlocked ones at y 490. In both cases the slide-in runs from x ±600 to ±295.
        var isLocked = PlayerData.Instance.GetBuildUnitUnlockState(buildingIndex - 1) == 0;

        UIDotweenEffect uiDotween;
        if (isLocked)
        {
            goLeftBtn.transform.localPosition = new Vector3(-295f, 290f, 0);
            uiDotween = goLeftBtn.GetComponent<UIDotweenEffect>();
            uiDotween.startValue = new Vector3(-600f, 290f, 0);
            uiDotween.endValue = new Vector3(-295f, 290f, 0);

            goRightBtn.transform.localPosition = new Vector3(295f, 290f, 0);
            uiDotween = goRightBtn.GetComponent<UIDotweenEffect>();
            uiDotween.startValue = new Vector3(600f, 290f, 0);
            uiDotween.endValue = new Vector3(295f, 290f, 0);
        }
        else
        {
            goLeftBtn.transform.localPosition = new Vector3(-295f, 490f, 0);
            uiDotween = goLeftBtn.GetComponent<UIDotweenEffect>();
            uiDotween.startValue = new Vector3(-600f, 490f, 0);
            uiDotween.endValue = new Vector3(-295f, 490f, 0);

            goRightBtn.transform.localPosition = new Vector3(295f, 490f, 0);
            uiDotween = goRightBtn.GetComponent<UIDotweenEffect>();
            uiDotween.startValue = new Vector3(600f, 490f, 0);
            uiDotween.endValue = new Vector3(295f, 490f, 0);
        }

        // The start button is shown only for an unlocked scene and only for a player who is not
        // new.
        startGameBtnGO.SetActive(!isLocked && !PlayerData.Instance.GetIsNewPlayer());
        // activeInHierarchy also requires every parent to be active, so the effect refreshes only
        // when the button is really visible.
        if (startGameBtnGO.activeInHierarchy)
        {
            var uiDotweenBtn = startGameBtnGO.GetComponentInChildren<UIDotweenEffect>();
            if (uiDotweenBtn != null)
            {
                uiDotweenBtn.Refresh();
            }
        }
    }
    #endregion

    #region 界面内按钮的逻辑
    /// <summary>
    /// 展示即将解锁界面
    /// </summary>
    public void ShowUnlockBuildPanel()
    {
        // Every lookup uses BuildingDetailPanel.curSelectBuildingIndex, so that selection must
        // already point at the building being unlocked. The cost type and count are kept in fields
        // for UnlockBuildOnClick.
        unlockBuildingCostType = PropTypeData.Instance.GetPropType(BuildingData.Instance.GetUnlockBuildingGroupCostTypeId(BuildingDetailPanel.Instance.curSelectBuildingIndex));
        unlockBuildingCostCount = BuildingData.Instance.GetUnlockBuildingGroupCostCount(BuildingDetailPanel.Instance.curSelectBuildingIndex);
        unlockBuildingCostText.text = unlockBuildingCostCount.ToString();
        unlockBuildingName.text = BuildingData.Instance.GetUnlockBuildingGroupName(BuildingDetailPanel.Instance.curSelectBuildingIndex);
        // Turns literal backslash-n pairs in the data text into real line breaks.
        unlockBuildingName.text = unlockBuildingName.text.Replace("\\n", "\n");
        unlockBuildingTitle.text =
            BuildingData.Instance.GetUnlockBuildingGroupTitle(
                BuildingDetailPanel.Instance.curSelectBuildingIndex);
        unlockIcon.sprite = SpriteManager.Instance.GetSpriteByName(BuildingData.Instance.GetUnlockIcon(
            BuildingDetailPanel.Instance.curSelectBuildingIndex));
        unlockIcon.SetNativeSize();

        // Moves the overlay to y 1100 and kills any tween on its transform. Each child effect is
        // then reset and replayed from the start.
        UnlockBuildObj.transform.localPosition = new Vector3(0, 1100f, 0);
        UnlockBuildObj.transform.DOKill();
        UnlockBuildObj.SetActive(true);

        var uiDotweens = UnlockBuildObj.GetComponentsInChildren<UIDotweenEffect>();
        for (int i = 0; i < uiDotweens.Length; i++)
        {
            uiDotweens[i].Reset();
            uiDotweens[i].DotweenEffectPlay();
        }
        if (UIGuide.Instance.curGuideStep == GuideStep.EnterCharacterUpgrade)
	    {
		    UIGuide.Instance.Hide(GuideStep.EnterCharacterUpgrade);
	    }
	    if (UIGuide.Instance.curGuideStep == GuideStep.Ranking)
	    {
		    UIGuide.Instance.Hide(GuideStep.Ranking);
	    }

	    ADInterface.Instance.SendPointType(ADPointType.UnlockBuildStart);

        // The video unlock option appears only when building index 2 is selected and the
        // adUnlockBase switch is on. VideoAdInit then loads the saved watch count.
        if (BuildingDetailPanel.Instance.curSelectBuildingIndex == 2 && AdvertisementControl.Instance.GetSwitch(AdvertisementData.SwitchType.adUnlockBase))
        {
            goVideoUnlockBtn.SetActive(true);
            VideoAdInit();
        }
        else
        {
            goVideoUnlockBtn.SetActive(false);
        }
        RefreshNewEquipItem();
    }

    /// <summary>
    /// Slots are filled in order, plane first and then wing, and an id of 0 means none exists. For
    /// example, with no plane and wing id 7, slot 0 shows the wing and every later slot is hidden.
    /// </summary>
    private void RefreshNewEquipItem()
    {
        int index = 0;
        int planeId = EquipPlaneData.Instance.GetIdByBuildingIndex(BuildingDetailPanel.Instance.curSelectBuildingIndex);
        if (planeId != 0)
        {
            newEquipItemList[index].gameObject.SetActive(true);
            newEquipItemList[index].SetData(planeId, EquipType.Plane);
            index++;
        }

        int wingId = EquipWingData.Instance.GetIdByBuildingIndex(BuildingDetailPanel.Instance.curSelectBuildingIndex);
        if (wingId != 0)
        {
            newEquipItemList[index].gameObject.SetActive(true);
            newEquipItemList[index].SetData(wingId, EquipType.Wing);
            index++;
        }

        for (int i = index; i < newEquipItemList.Count; i++)
        {
            newEquipItemList[i].gameObject.SetActive(false);
        }
    }

	/// <summary>
	/// Returns at once if the overlay is already hidden. Every child effect rewinds, but only the
	/// first carries HidePanelCallBack, so the overlay stays active until that rewind completes.
	/// The two guide checks need opposite character-upgrade states, so at most one of them is
	/// shown.
	/// </summary>
	public void HideUnlockBuildPanel()
    {
	    if (UnlockBuildObj.activeInHierarchy == false)
	    {
		    return;
	    }
        UIDotweenEffect[] uiDotweens = UnlockBuildObj.GetComponentsInChildren<UIDotweenEffect>();
        for (int i = 0; i < uiDotweens.Length; i++)
        {
            if (i == 0)
            {
                uiDotweens[i].DotweenEffectRewind(HidePanelCallBack);
            }
            else
            {
                uiDotweens[i].DotweenEffectRewind();
            }
        }
        if (!PlayerData.Instance.GetUIGuideCharacterUpgradeState() &&
            PlayerData.Instance.GetUIGuideNowOpenTreasureState())
        {
            UIGuide.Instance.Show(GuideStep.EnterCharacterUpgrade);
        }
        if (!PlayerData.Instance.GetUIGuideRankingState() &&
                PlayerData.Instance.GetUIGuideCharacterUpgradeState())
        {
            UIGuide.Instance.Show(GuideStep.Ranking);
        }
        ADInterface.Instance.SendPointType(ADPointType.UnlockBuildEnd);
    }

    private void HidePanelCallBack()
    {
        UnlockBuildObj.SetActive(false);
    }

    /// <summary>
    /// 判断当前角色是否可以升级某一属性
    /// </summary>
    /// <param name="upgradeId"></param>
    /// <returns></returns>
    public bool CheckPropUpgradeById(int upgradeId)
    {
        // 当前角色ID
        int curCharacterId = PlayerData.Instance.GetSelectedModel();

        // 获取当前等级
        int level = PlayerData.Instance.GetCharacterPropLevel(curCharacterId, upgradeId - 1);
        // 获取当前最大等级
        int maxLevel = ModelData.Instance.GetPropMaxLevel(curCharacterId, upgradeId - 1);

        // The level tables are read at upgradeId - 1, but PropUpgradeData is given upgradeId
        // unchanged. For example, at level 3 with a cost of 50 and 60 props held, the result is
        // true; at 40 held, it is false.
        if (level >= maxLevel) return false;
        // 依次查询升级所需本类型道具是否足够
        int propCount = PlayerData.Instance.GetPropNum(PropTypeData.Instance.GetPropType(PropUpgradeData.Instance.GetPropTypeId(upgradeId)));
        int costCount = PropUpgradeData.Instance.GetPropUpgradeCost(upgradeId, level);
        if (propCount >= costCount)
        {
            return true;
        }
        return false;
    }

    #region 各种界面检测是否又Tip

    /// <summary>
    /// The tip stays on while any task is unfinished or the super reward has not been collected. It
    /// turns off only when both are done.
    /// </summary>
    private bool CheckTaskTip()
    {
        if (!PlayerData.Instance.GetAllTaskFinishState())
        {
            return true;
        }
        if (!PlayerData.Instance.GetIsGotSuperReward())
        {
            return true;
        }
        return false;
    }

    #endregion

    #endregion

    #region 主界面按钮点击逻辑

    //主界面按钮点击事件集合（未加新内容前做过简化的聚合处理，后续调用记得根据实际情况做相应的修改）
    public void OnClickButton(GameObject go)
    {
        // The settings and character buttons hide this panel before opening theirs, while tasks
        // and mailbox open on top of it. The click sound plays after every branch, including for
        // an unmatched object, except when a blocked character click returns early.
        if (go == goSettingBtn)
        {
            UIManager.Instance.HidePanel(PanelType.MaininterfacePanel);
            UIManager.Instance.ShowPanel(PanelType.SettingPanel);
        }
        else if (go == goDailyTaskBtn)
        {
            UIManager.Instance.ShowPanel(PanelType.TaskPanel); 
        }
        else if (go == goCharacterDetailBtn)
        {
            if(!isCanOnclickCharacter) return;
            CharacterShowManager.Instance.ShowCurRoleJumpIn();
            UIManager.Instance.HidePanel(PanelType.MaininterfacePanel);
            UIManager.Instance.ShowPanel(PanelType.CharacterDetailPanel);
        }
        else if (go == goMailBoxBtn)
        {
            UIManager.Instance.ShowPanel(PanelType.MailBoxPanel);
        }
        AudioManager.Instance.PlaySound(SoundName.ButtonClick);
    }

    /// <summary>
    /// 新手礼包按钮
    /// </summary>
    public void NewPlayerGiftOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.ButtonClick);
        UIManager.Instance.ShowPanel(PanelType.NewPlayerGiftPanel);

    }

    /// <summary>
    /// 限时礼包按扭
    /// </summary>
    public void LimitTimeGiftOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.ButtonClick);
        UIManager.Instance.ShowPanel(PanelType.LimitTimeGiftPanel);
        // The analytics event records the current score multiplier under the key "Level".
        CollectInfoEvent.SendGiftEvent(CollectInfoEvent.EventType.Gift_LimitedTimeGift, GiftEventType.Activate,
            "Level", PlayerData.Instance.GetScoreMultiple().ToString());
    }

    /// <summary>
    /// 升级礼包按钮
    /// </summary>
    public void UpgradeGiftOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.ButtonClick);
        UIManager.Instance.ShowPanel(PanelType.UpgradeGiftPanel);
    }

    /// <summary>
    /// 解锁建筑按钮
    /// </summary>
    public void UnlockBuildOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.ButtonClick);
        // Compares the amount held with the loaded cost; for example, a cost of 10 with 7 held is
        // short. When short, the getKey switch chooses between the prop-shortage panel, set up for
        // PropType.Key whatever the cost type is, and a gift offer.
        if (PlayerData.Instance.GetPropNum(unlockBuildingCostType) < unlockBuildingCostCount)
        {
	        if (AdvertisementControl.Instance.GetSwitch(AdvertisementData.SwitchType.getKey))
	        {
		        PropNotEnoughPanel.Instance.InitData(PropType.Key);
		        UIManager.Instance.ShowPanel(PanelType.PropNotEnoughPanel);
	        }
	        else
	        {
		        PropNotEnoughGift.Instance.ShowGift(PayType.ThreeHundredTwentyFiveKey);
	        }
        }
        else
        {
            SuccessUnlockBuild();

        }
    }

    /// <summary>
    /// After the unlock call, SetLeftRightBtn is re-run so the arrow positions and the start button
    /// are recomputed. The menu is then swapped for UnlockBuildingPanel. The cost is deducted and
    /// the data saved last.
    /// </summary>
    private void SuccessUnlockBuild()
    {
        BuildingDetailPanel.Instance.UnlockCurrentBuildUnit();
        GrayScaleEffect.Instance.TurnOffGrayScale();
        GlowEffectControl.Instance.TurnOnGlowEffect();
        UnlockBuildObj.SetActive(false);
        SetLeftRightBtn(SelectSceneIndex);

        UIManager.Instance.HidePanel(PanelType.MaininterfacePanel);
        UnlockBuildingPanel.Instance.InitData();
        UIManager.Instance.ShowPanel(PanelType.UnlockBuildingPanel);
        PlayerData.Instance.ReducePropNum(unlockBuildingCostType, unlockBuildingCostCount);
        PlayerData.Instance.SaveData();
    }

    /// <summary>
    /// 排行榜按钮
    /// </summary>
    public void RankingOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.ButtonClick);
        UIManager.Instance.ShowPanel(PanelType.RankingPanel);
    }

	/// <summary>
	/// 月卡
	/// </summary>
    public void MonthCardGiftOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.ButtonClick);
        UIManager.Instance.ShowPanel(PanelType.MonthCardGiftPanel);
    }

	/// <summary>
	/// 强化礼包
	/// </summary>
    public void ChangXiangGiftOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.ButtonClick);
        UIManager.Instance.ShowPanel(PanelType.ChangXiangGiftPanel);
        CollectInfoEvent.SendGiftEvent(CollectInfoEvent.EventType.Gift_ChangXiangGift, GiftEventType.Activate,
            "Level", PlayerData.Instance.GetScoreMultiple().ToString());
    }

    /// <summary>
    /// 跳转商城界面
    /// </summary>
    public void ShopOnClick()
    {
        // Hides the menu only when it is the current panel, so the shop can also be opened from
        // other screens without hiding this one.
        if (UIManager.Instance.CurrentPanelType == PanelType.MaininterfacePanel)
        {
            UIManager.Instance.HidePanel(PanelType.MaininterfacePanel);
        }
        AudioManager.Instance.PlaySound(SoundName.ButtonClick);
        ShopPanel.Instance.isFromMaininterface = true;
        UIManager.Instance.ShowPanel(PanelType.ShopPanel);
    }

	/// <summary>
	/// 跳转签到
	/// </summary>
	public void SignOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.ButtonClick);
	    UIManager.Instance.ShowPanel(PanelType.SignWeekPanel);
    }

	/// <summary>
	/// Follows the same steps as the character button: the character jumps in, the menu hides and
	/// the equipment panel opens.
	/// </summary>
	public void EquitmentClick()
	{
		AudioManager.Instance.PlaySound(SoundName.ButtonClick);
		CharacterShowManager.Instance.ShowCurRoleJumpIn();
		UIManager.Instance.HidePanel(PanelType.MaininterfacePanel);
		UIManager.Instance.ShowPanel(PanelType.EquipmentPanel);
	}
    #endregion

    #region 出击按钮逻辑
    /// <summary>
    /// 开始游戏按钮
    /// </summary>
    public void StartGameOnClick()
    {
        // The play count is incremented and the chosen scene saved before GameController starts
        // the run. After that the game UI is shown and every other panel is hidden.
        PlayerData.Instance.SetPlayCount();
        AudioManager.Instance.PlaySound(SoundName.ButtonClick);
        UIManager.Instance.HidePanel(PanelType.MaininterfacePanel);
        PlayerData.Instance.SetSelectScene(SelectSceneIndex);
        GameController.Instance.StartRun();
        UIManager.Instance.ShowPanel(PanelType.GameUIPanel);
        UIManager.Instance.HideOthersWithoutGameUIPanel();
    }
    #endregion

    #region 广告按钮逻辑
    //设置按钮数据
    private void SetButtonPosition()
    {
        bool adShowBtn = AdvertisementControl.Instance.GetSwitch(AdvertisementData.SwitchType.adBtn);
        bool hasSignUnuse = false;
        if (adShowBtn)
        {
            hasSignUnuse = true;
        }
    }

    /// <summary>
    /// The preview uses GetAdBtnRewardType(false) and GetAdBtnRewardCount(false), while
    /// AdvertiseFinish grants the reward from the true variants.
    /// </summary>
    private void SetAdvertiseBtn()
    {
        bool isShowBtn = AdvertisementControl.Instance.GetSwitch(AdvertisementData.SwitchType.adBtn);
        AdvertiseBtn.SetActive(isShowBtn&&BuildSetting.Instance.isOpenFreeAdvertise);
        TransparentAdvertiseBtn.SetActive(isShowBtn);
        PropType propType = AdvertisementData.Instance.GetAdBtnRewardType(false);
        int propCount = AdvertisementData.Instance.GetAdBtnRewardCount(false);
        advertiseRewardText.text = propCount.ToString();
        string propIconName = PropTypeData.Instance.GetPropIconName((int)propType);
        advertiseRewardImage.sprite = SpriteManager.Instance.GetSpriteByName(propIconName);
    }

    public Text advertiseRewardText;
    public Image advertiseRewardImage;

    /// <summary>
    /// AdvertiseFinish is passed as the callback. The two analytics events send the ad's times
    /// count as read when the button is clicked.
    /// </summary>
    public void AdvertiseBtnOnClick()
    {
            AdvertisementControl.Instance.ShowAdvertisement(AdvertisementData.SwitchType.adBtn,
            AdvertiseFinish);
        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.AD_Reward, "Times",
            AdvertisementData.Instance.GetAdvertiseTimes(AdvertisementData.SwitchType.adBtn).ToString());
        CollectInfoEvent.SendAdEvent(CollectInfoEvent.EventType.AD_Reward, AdEventType.Click, "Times",
            AdvertisementData.Instance.GetAdvertiseTimes(AdvertisementData.SwitchType.adBtn).ToString());
	    }

    /// <summary>
    /// A failed or skipped ad changes nothing. On success the button and its preview are refreshed
    /// before the reward panel opens.
    /// </summary>
    public void AdvertiseFinish(bool isSuccess)
    {
        if (!isSuccess) return;
        SetAdvertiseBtn();
        PropType propType = AdvertisementData.Instance.GetAdBtnRewardType(true);
        int propCount = AdvertisementData.Instance.GetAdBtnRewardCount(true);
        AdvertisementRewardPanel.Instance.SetData(propType, propCount,true);
        UIManager.Instance.ShowPanel(PanelType.AdvertisementRewardPanel);
    }
    #endregion

    #region 红包按钮

	/// <summary>
	/// Any running float is stopped first, so at most one FloatGiftAnim runs. All five conditions
	/// must hold for the button to appear; otherwise it is hidden.
	/// </summary>
	private void SetRedPacketBtn()
    {
        StopCoroutine("FloatGiftAnim");
        if (gameObject.activeSelf 
            && BuildSetting.Instance.isOpenRedPack 
            && !PlayerData.Instance.GetIsNewPlayer() 
            && AdvertisementControl.Instance.GetSwitch(AdvertisementData.SwitchType.adRedPacket) 
            && !isHasShowRedPacketBtn)
        {
            goRedPacketBtn.SetActive(true);
            StartCoroutine("FloatGiftAnim");
        }
        else
        {
            goRedPacketBtn.SetActive(false);
            StopCoroutine("FloatGiftAnim");
        }
	}

    /// <summary>
    /// 红包漂浮动画
    /// </summary>
    /// <returns></returns>
    IEnumerator FloatGiftAnim()
    {
        // The x component is between -0.5 and 0.5 and the y component between -1 and -0.5, so the
        // packet starts off moving down. For example, (0.3, -0.8) normalizes to about (0.35,
        // -0.94).
        moveDirection = new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(-0.5f, -1f), 0);
        moveDirection = moveDirection.normalized;
        while (true)
        {
            // Moves the packet by speed × frame time every frame, with bounds checked after each
            // step. The loop runs until the coroutine is stopped by name.
            goRedPacketBtn.transform.Translate(moveDirection * moveSpeed * Time.deltaTime);
            CheckOutBounds();
            yield return null;
        }
    }

    /// <summary>  
    /// 检测是否出界  
    /// </summary>  
    public void CheckOutBounds()
    {
        // The test uses world position against |x| < 200 and 120 < y < 480. Walls are tested x
        // first, so a corner bounces off the side wall. The reflection is d − 2(d·n)n; for
        // example, (0.6, -0.8) hitting the bottom with n = (0, 1) becomes (0.6, 0.8).
        Vector3 curPos = goRedPacketBtn.transform.position;
        if (Mathf.Abs(curPos.x) < boardX && curPos.y < boardUp && curPos.y > boardDown) return;
        //x轴边界
        Vector3 normal = Vector3.one;
        if (curPos.x < -boardX)
            normal = Vector3.right;
        else if (curPos.x > boardX)
            normal = Vector3.left;
        else if (curPos.y < boardDown)
            normal = Vector3.up;
        else if (curPos.y > boardUp)
            normal = Vector3.down;
        moveDirection = (moveDirection - 2 * Vector3.Dot(moveDirection, normal) * normal).normalized;
        // Each bounce multiplies the speed by 1.3, for example from 200 to 260, and then tweens it
        // to 100 over one second. After the first bounce the speed therefore settles at 100 rather
        // than 200.
        moveSpeed *= 1.3f;
        DOTween.To(() => moveSpeed, x => moveSpeed = x, 100f, 1f);
        //防止卡墙后出不去
        goRedPacketBtn.transform.position += normal * 5 * Time.deltaTime;
    }

    /// <summary>
    /// Requests the red-packet ad with RedPacketFinish as the callback, then sends two analytics
    /// events with the times count read at click time.
    /// </summary>
    public void RedPacketBtnOnClick()
    {
        AdvertisementControl.Instance.ShowAdvertisement(AdvertisementData.SwitchType.adRedPacket,
            RedPacketFinish);
        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.AD_RedPacket, "Times", AdvertisementData.Instance.GetAdvertiseTimes(AdvertisementData.SwitchType.adRedPacket).ToString());
	    CollectInfoEvent.SendAdEvent(CollectInfoEvent.EventType.AD_RedPacket, AdEventType.Click, "Times", AdvertisementData.Instance.GetAdvertiseTimes(AdvertisementData.SwitchType.adRedPacket).ToString());
    }

    /// <summary>
    /// On success the button visibility is re-evaluated first. The reward is Key props, with a
    /// count from 40 to 50 inclusive because Next excludes its upper bound.
    /// </summary>
    public void RedPacketFinish(bool isSuccess)
    {
        if (!isSuccess) return;
        SetRedPacketBtn();
        PropType propType = PropTypeData.Instance.GetPropType((int)PropType.Key);
        System.Random rd = new System.Random();
        int propCount = rd.Next(40, 51);
        RedPacketRewardPanel.Instance.SetData(propType, propCount);
        UIManager.Instance.ShowPanel(PanelType.RedPacketRewardPanel);
    }
    #endregion

    public GameObject goSandBoxBtn;
    /// <summary>
    /// Sends only the sandbox game event; nothing else in this class reacts to the click.
    /// </summary>
    public void SandBoxBtnOnclick()
    {
        GameInfoEvent.SendGameEvent(GameEventType.SandBox);
    }

    private bool isShowMonthCardGiftBtn;
    private bool isShowChangXiangGiftBtn;
    /// <summary>
    /// True while IEScoreMultipleChange runs, so HidePanel knows to restore the multiplier visuals.
    /// </summary>
    private bool isScoreMultipleChanging;

    private bool isShowVersionInfoPanel;
    private bool isCanShowVersionInfoPanel;

	/// <summary>
	/// Set the first time the weekly sign-in pop-up is queued and never cleared in this class.
	/// </summary>
	private bool hasShowSignWeekPanel = false;

    #region 视频ad广告展示计时
    /// <summary>
    /// Any key or mouse press restarts the idle timer. Unity calls LateUpdate only while the
    /// component is enabled and active.
    /// </summary>
    private void LateUpdate()
    {
        if (Input.anyKeyDown)
        {
            StopCoroutine("VideoADShowCountTime");
            StartCoroutine("VideoADShowCountTime");
        }
    }

    IEnumerator VideoADShowCountTime()
    {
        // The check runs before each one-second wait, so countTime 0 through 30 all pass. That
        // gives 31 waits, about 31 seconds, before the event is sent once.
        float adTime = 30f;
        float countTime = 0;
        while (countTime <= adTime)
        {
            countTime ++;
            yield return new WaitForSeconds(1);
        }
        ADInterface.Instance.SendPointType(ADPointType.ThirtySecondsVideo);
    }

    /// <summary>
    /// Guarded by activeSelf, because starting a coroutine on an inactive object fails.
    /// </summary>
    public void StartVideoADShowCountTime()
    {
        if (gameObject.activeSelf)
        {
            StartCoroutine("VideoADShowCountTime");
        }
    }
    public void StopVideoADShowCountTime()
    {
        if (gameObject.activeSelf)
        {
            StopCoroutine("VideoADShowCountTime");
        }
    }

    #endregion

    #region 解锁基地提示广告

    public GameObject goVideoUnlockBtn;

    public Text VideoAdCountText;

    /// <summary>
    /// Mirrors the saved watch count. It is loaded by VideoAdInit and re-read from PlayerData after
    /// each finished ad.
    /// </summary>
    private int videoAdWatchCount;

    public void VideoAdInit()
    {
        videoAdWatchCount = PlayerData.Instance.GetAdUnlockBaseVideoWatchCount();
        // Shows progress toward five views, for example (3/5).
        VideoAdCountText.text = "(" + videoAdWatchCount + "/5)";
    }

    /// <summary>
    /// Requests the adUnlockBase ad with UnlockBaseAdFinish as the callback and sends two click
    /// analytics events.
    /// </summary>
    public void UnlockBaseAdOnClick()
    {
        AdvertisementControl.Instance.ShowAdvertisement(AdvertisementData.SwitchType.adUnlockBase, UnlockBaseAdFinish);
        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.AD_UnlockBase, "Times",
            AdvertisementData.Instance.GetAdvertiseTimes(AdvertisementData.SwitchType.adUnlockBase).ToString());
        CollectInfoEvent.SendAdEvent(CollectInfoEvent.EventType.AD_UnlockBase, AdEventType.Click, "Times",
            AdvertisementData.Instance.GetAdvertiseTimes(AdvertisementData.SwitchType.adUnlockBase).ToString());
	}

    public void UnlockBaseAdFinish(bool isSuccess)
    {
        if (!isSuccess) return;

        // Each successful view adds one. For example, a saved count of 4 reaches 5, which unlocks
        // the building and resets the stored count to 0. Any lower count is simply saved.
        videoAdWatchCount++;
        if (videoAdWatchCount >= 5)
        {
            SuccessUnlockBuild();
            // SuccessUnlockBuild always subtracts the unlock cost. Adding the same amount back
            // first-hand makes the video path net zero cost. This only holds because
            // unlockBuildingCostType and unlockBuildingCostCount still hold what
            // ShowUnlockBuildPanel loaded for this stage.
            PlayerData.Instance.AddPropNum(unlockBuildingCostType, unlockBuildingCostCount);
            PlayerData.Instance.SetAdUnlockBaseVideoWatchCount(0);
        }
        else
        {
            PlayerData.Instance.SetAdUnlockBaseVideoWatchCount(videoAdWatchCount);
        }
        PlayerData.Instance.SaveData();
        // The label is re-read from PlayerData, so after an unlock it shows (0/5).
        videoAdWatchCount = PlayerData.Instance.GetAdUnlockBaseVideoWatchCount();
        VideoAdCountText.text = "(" + videoAdWatchCount + "/5)";
    }
    #endregion
}
