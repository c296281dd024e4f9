/*
 * Drives the main menu panel through the Phone harness and checks what is printed, the live scene
 * objects and the save after each command. Each test builds its own Phone, mostly on a save past
 * the new-player guide, then sends command strings and asserts on the returned text or on
 * singletons. The static helpers read singletons afresh on each use, so they follow whichever
 * scene the current Phone loaded and mean nothing outside its using block. All tests share static
 * scene state and process-wide console and environment settings, and they rely on the assembly
 * turning off parallel test runs.
 */
using System;
using System.Linq;
using OutGameScript;
using UnityEngine;
using Xunit;

public class MainScreenTests
{
    /// <summary>
    /// Read through the singleton on each access, so it reflects the panel of the scene the current
    /// Phone loaded rather than one captured earlier.
    /// </summary>
    private static MaininterfacePanel M => MaininterfacePanel.Instance;
    private static PlayerData D => PlayerData.Instance;
    /// <summary>
    /// Checks the named child's own active flag under the main panel, not whether it is visible
    /// through its parents; a name that Transform.Find cannot resolve makes the lookup throw
    /// instead of returning false.
    /// </summary>
    private static bool On(string name) => M.transform.Find(name).gameObject.activeSelf;
    private static PanelType Current => UIManager.Instance.CurrentPanelType;
    /// <summary>
    /// The extra setup runs after the guide flags inside the Phone's first load, so it can override
    /// them; the scene is then reloaded on the prepared save.
    /// </summary>
    private static Phone Past(Action<PlayerData> more = null) => new Phone(d => { Phone.PastGuide(d); more?.Invoke(d); });
    private const string Main = "call MaininterfacePanel.", R = Main + "RightSwitchSceneOnClick", L = Main + "LeftSwitchSceneOnClick";
    /// <summary>
    /// Yes and No answer a pending rewarded video as watched or not watched; Reshow opens the main
    /// panel again so it reapplies switches changed by earlier commands.
    /// </summary>
    private const string Yes = "call AdvertisementControl.VideoFinish True", No = "call AdvertisementControl.VideoFinish False", Reshow = "call UIManager.ShowPanel MaininterfacePanel";

    [Fact]
    public void ShowsTheSavedPlayerAndFollowsTheBestScore()
    {
        // ScoreMultiple goes straight into PlayerPrefs; the Phone saves it before reloading, so
        // the panel starts with X3.
        using var phone = Past(d => { d.SetScoreHistoryRecord(500); PlayerPrefs.SetInt("ScoreMultiple", 3); });
        string show = phone.Do("show");
        Assert.Contains("\"最高分 500\"", show);
        Assert.Contains("\"X3\"", show);
        Assert.True(On("startGameBtnGO") && On("AdvertiseBtn") && On("TransparentAdvertiseBtn") && On("goSignWeekBtn") && On("goRankBtn"));
        Assert.Contains("Android: ADEvent(CPAD, MainStart)", show);
        // The pattern lets any text, newlines included, lie between the level-3 UI event and the
        // back-to-main event, so only their order is checked.
        Assert.Matches("UI_Main, Level=3(.|\n)*BackToMainUI", show);
        // A record set while the panel is open must appear on the next show, not the value read at
        // load.
        Assert.Contains("\"最高分 900\"", phone.Do("call PlayerData.SetScoreHistoryRecord 900", "show"));
    }

    [Fact]
    public void SwitchesAndSaveGateTheButtonsAndArrows()
    {
        // Leaving the ranking guide unfinished and marking the weekly sign unused is what hides
        // the two buttons here.
        using var phone = Past(d => { d.SetUIGuideRankingState(false); PlayerPrefs.SetInt("IsSignWeekUnuse", 1); });
        Assert.False(On("goSignWeekBtn") || On("goRankBtn"));
        phone.Do(R);
        Assert.Equal(2, M.SelectSceneIndex);
        Assert.False(On("goLeftBtn") || On("goRightBtn") || On("startGameBtnGO"));
        try
        {
            // With free ads off, only the visible ad button goes; the transparent ad button and
            // the red packet still show.
            phone.Do("call BuildSetting.isOpenFreeAdvertise False", Reshow);
            Assert.True(!On("AdvertiseBtn") && On("TransparentAdvertiseBtn") && On("goRedPacketBtn"));
        }
        finally
        {
            BuildSetting.Instance.isOpenFreeAdvertise = true; // the asset outlives the scene
        }
        // With both ad switches off, all three ad entries go, and start stays hidden because stage
        // 2 is still selected.
        phone.Do("call AdvertisementData.SetSwitch adBtn False", "call AdvertisementData.SetSwitch adRedPacket False", Reshow);
        Assert.False(On("AdvertiseBtn") || On("TransparentAdvertiseBtn") || On("goRedPacketBtn") || On("startGameBtnGO"));
    }

    [Fact]
    public void NewPlayerGetsTheGuideAndNoAdRedPacketOrSandBox()
    {
        using var phone = new Phone();
        Assert.Contains("ADEvent(CPAD, MainStart)", phone.Do("show"));
        // A new player gets none of the ad, red packet or sandbox buttons, even though the start
        // event was sent.
        Assert.False(On("AdvertiseBtn") || On("TransparentAdvertiseBtn") || On("goRedPacketBtn") || On("goSandBoxBtn"));
        Assert.Equal(GuideStep.FirstEnterStartGame, UIGuide.Instance.curGuideStep);
    }

    [Fact]
    public void ArrowsWalkTheStagesWithinBounds()
    {
        using var phone = Past();
        Assert.True(!On("goLeftBtn") && On("goRightBtn"));
        phone.Do(R, R, R);
        // Stage indexes start at 1, so three right clicks reach stage 4, where the right arrow
        // stops showing; the building panel's index moves in step with the stage.
        Assert.Equal((4, 4), (M.SelectSceneIndex, BuildingDetailPanel.Instance.curSelectBuildingIndex));
        Assert.True(On("goLeftBtn") && !On("goRightBtn") && !On("startGameBtnGO"));
        phone.Do(L, L, L);
        Assert.Equal((1, 1), (M.SelectSceneIndex, BuildingDetailPanel.Instance.curSelectBuildingIndex));
        Assert.True(!On("goLeftBtn") && On("goRightBtn") && On("startGameBtnGO"));
    }

    [Fact]
    public void StartGameSavesTheStageAndStartsARun()
    {
        // Build unit 1 is the one behind stage 2 (the unlock tests read it after one right click),
        // so stage 2 can be started.
        using var phone = Past(d => { d.SetBuildUnitUnlockState(1, 1); });
        // The ad is watched before starting; the half-second wait lets the switch to the run panel
        // finish.
        phone.Do(Main + "AdvertiseBtnOnClick", Yes, R, Main + "StartGameOnClick", "wait 0.5");
        Assert.Equal(1, D.GetPlayCount());
        Assert.Equal(2, PlayerPrefs.GetInt("SelectScene", 0));
        Assert.Equal(PanelType.GameUIPanel, Current);
        Assert.True(PlayerController.Instance.gameObject.activeSelf);
        // Exactly one panel is left active in the scene, and it is the run HUD.
        Assert.IsType<GameUIPanel>(Assert.Single(PlayerLoop.AllObjects.Select(o => o.GetComponent<PanelBase>()), p => p != null && p.gameObject.activeSelf));
    }

    [Fact]
    public void UnlockAStageWithEnoughOfItsCost()
    {
        using var phone = Past(d => { d.AddPropNum(PropType.Energy, 2500); });
        // HideTopAndBottom opens the unlock view for the selected locked stage; the wait lets it
        // finish appearing.
        phone.Do(R, Main + "HideTopAndBottom", "wait 1");
        Assert.True(On("UnlockBuildObj"));
        // Item reads the name label of the i-th equipment preview shown in the unlock view.
        string Item(int i) => Phone.Find("NewEquipItem" + i).GetComponent<UISample.NewEquipItem>().nameText.text;
        Assert.Equal(("2000", "云海\n港口", "新的关卡", "icon_unlock_2", "青鸟号", "流云之翼"),
            (M.unlockBuildingCostText.text, M.unlockBuildingName.text, M.unlockBuildingTitle.text, M.unlockIcon.sprite.name, Item(0), Item(1)));
        phone.Do(Main + "UnlockBuildOnClick");
        Assert.Equal(1, D.GetBuildUnitUnlockState(1));
        // Worked: 2500 - 2000 = 500 is what the save holds under the energy key after the unlock.
        Assert.Equal(500, PlayerPrefs.GetInt("PropNumEnergy", 0));
        Assert.Equal(PanelType.UnlockBuildingPanel, Current);
    }

    [Fact]
    public void TooFewOffersKeysOrTheGiftAndShowTopAndBottomHidesThePanel()
    {
        using var phone = Past(d => { d.AddPropNum(PropType.Energy, 1999); });
        phone.Do(R, Main + "HideTopAndBottom", Main + "UnlockBuildOnClick");
        Assert.Equal(PanelType.PropNotEnoughPanel, Current);
        // At 1999 energy, one short of the cost, and with the get-key switch at its default, the
        // shortage panel opens with icon_key.
        Assert.Equal("icon_key", PropNotEnoughPanel.Instance.propIcon.sprite.name);
        // With that switch off, the same click opens the shop confirm panel instead; neither path
        // spends energy or unlocks.
        phone.Do("call AdvertisementData.SetSwitch getKey False", Main + "UnlockBuildOnClick");
        Assert.Equal(PanelType.ShopSecondSurePanel, Current);
        Assert.Equal(1999, D.GetPropNum(PropType.Energy));
        Assert.Equal(0, D.GetBuildUnitUnlockState(1));
        phone.Do(Main + "ShowTopAndBottom", "wait 2");
        Assert.False(On("UnlockBuildObj"));
    }

    [Fact]
    public void FiveVideosUnlockTheStageAtNoCost()
    {
        // 100 energy is far below the cost, so only the video path can unlock here.
        using var phone = Past(d => { d.AddPropNum(PropType.Energy, 100); });
        phone.Do(R, Main + "HideTopAndBottom");
        Assert.True(On("goVideoUnlockBtn"));
        phone.Do(Main + "UnlockBaseAdOnClick", No);
        Assert.Equal("(0/5)", M.VideoAdCountText.text);
        for (int i = 1; i <= 5; i++)
        {
            phone.Do(Main + "UnlockBaseAdOnClick", Yes);
            // Worked: watches 1 to 4 show (1/5) to (4/5) with the stage still locked; the fifth
            // unlocks it and the counter goes back to (0/5).
            Assert.Equal(i < 5 ? $"({i}/5)" : "(0/5)", M.VideoAdCountText.text);
            Assert.Equal(i < 5 ? 0 : 1, D.GetBuildUnitUnlockState(1));
        }
        // The video path spends nothing: energy stays 100 and the saved watch count is reset to 0.
        Assert.Equal(100, D.GetPropNum(PropType.Energy));
        Assert.Equal(0, PlayerPrefs.GetInt("AdUnlockBaseVideoWatchCount", -1));
        Assert.Equal(PanelType.UnlockBuildingPanel, Current);
    }

    [Fact]
    public void VideoUnlockOnlyOnItsStageWithTheSwitchOn()
    {
        using var phone = Past(d => { d.SetAdUnlockBaseVideoWatchCount(3); });
        phone.Do(R, Main + "HideTopAndBottom");
        Assert.Equal("(3/5)", M.VideoAdCountText.text);
        // A saved count of 3 showed as (3/5) on stage 2; on stage 3 the video button stays hidden,
        // and back on stage 2 it is hidden too once adUnlockBase is off.
        phone.Do(R, Main + "ShowUnlockBuildPanel");
        Assert.False(On("goVideoUnlockBtn"));
        phone.Do(L, "call AdvertisementData.SetSwitch adUnlockBase False", Main + "ShowUnlockBuildPanel");
        Assert.False(On("goVideoUnlockBtn"));
    }

    [Fact]
    public void FreeAdIsCountedOnceAndGivesItsRewardOnlyWhenWatched()
    {
        using var phone = Past();
        // A declined video still asks the Java side to play it and reports the click with Times=0,
        // but no reward panel opens.
        string ask = phone.Do(Main + "AdvertiseBtnOnClick", No);
        Assert.Contains("Android: ShowVideo(adBtn)", ask);
        Assert.Contains("Android: CollectInfoEvent(AD_Reward_Click, Times=0)", ask);
        Assert.Equal(PanelType.MaininterfacePanel, Current);
        phone.Do(Main + "AdvertiseBtnOnClick", Yes);
        Assert.Equal(PanelType.AdvertisementRewardPanel, Current);
        // A watched free ad offers 20 keys, which are saved only when GetOnClick is pressed.
        Assert.Equal("X20", AdvertisementRewardPanel.Instance.rewardText.text);
        phone.Do("call AdvertisementRewardPanel.GetOnClick");
        Assert.Equal(20, PlayerPrefs.GetInt("PropNumKey", 0));
        // A second answer from the Java side is neither counted nor rewarded.
        phone.Do(Yes);
        Assert.Equal(1, AdvertisementData.Instance.GetAdvertiseTimes(AdvertisementData.SwitchType.adBtn));
        Assert.NotEqual(PanelType.AdvertisementRewardPanel, Current);
    }

    [Fact]
    public void RedPacketBouncesInItsBoxAndGivesKeys()
    {
        using var phone = Past();
        Transform t = M.goRedPacketBtn.transform;
        // Sixty half-second steps span 30 seconds; each sample must keep x within ±215 while y is
        // recorded.
        var ys = Enumerable.Range(0, 60).Select(i => { phone.Do("wait 0.5"); Assert.InRange(t.position.x, -215f, 215f); return t.position.y; }).ToList();
        // The lowest and highest y must fall in these bands, so the packet has to cover most of
        // its box rather than sit still.
        Assert.InRange(ys.Min(), 105f, 150f);
        Assert.InRange(ys.Max(), 450f, 495f);
        phone.Do(Main + "RedPacketBtnOnClick", Yes);
        Assert.Equal(PanelType.RedPacketRewardPanel, Current);
        // The reward text is "X" followed by a count; Substring(1) drops the X, and exactly that
        // count must be saved.
        int count = int.Parse(RedPacketRewardPanel.Instance.rewardText.text.Substring(1));
        Assert.InRange(count, 40, 50);
        phone.Do("call RedPacketRewardPanel.GetOnClick");
        Assert.Equal(count, PlayerPrefs.GetInt("PropNumKey", 0));
    }

    [Fact]
    public void ButtonsAskForTheirPanels()
    {
        using var phone = Past();
        foreach (var (cmd, p) in new[] { ("tap goDailyTaskBtn", "Task"), ("tap goMailBoxBtn", "MailBox"), (Main + "RankingOnClick", "Ranking"), (Main + "MonthCardGiftOnClick", "MonthCardGift"),
            (Main + "ChangXiangGiftOnClick", "ChangXiangGift"), (Main + "SignOnClick", "SignWeek"), (Main + "NewPlayerGiftOnClick", "NewPlayerGift"), (Main + "LimitTimeGiftOnClick", "LimitTimeGift"), (Main + "UpgradeGiftOnClick", "UpgradeGift") })
        {
            Assert.Contains(p + "Panel is not part of this code", phone.Do(cmd));
        }
        // isCanOnclickCharacter gates the character button: while it is false, the main panel
        // stays current.
        phone.Do(Main + "isCanOnclickCharacter False", "tap goCharacterDetailBtn");
        Assert.Equal(PanelType.MaininterfacePanel, Current);
        phone.Do(Main + "isCanOnclickCharacter True", "tap goCharacterDetailBtn");
        Assert.Equal(PanelType.CharacterDetailPanel, Current);
        // Escape closes the panel opened last before the next button is tried.
        phone.Do("key Escape", Main + "ShopOnClick");
        // Opened from the main panel, the shop hides it and records where it came from.
        Assert.True(Current == PanelType.ShopPanel && ShopPanel.Instance.isFromMaininterface && !M.gameObject.activeSelf);
        phone.Do("key Escape", Main + "EquitmentClick");
        Assert.Equal(PanelType.EquipmentPanel, Current);
        // Back on the main panel a gift offer pops on top, so the shop leaves the main panel shown.
        phone.Do("key Escape", Main + "ShopOnClick");
        Assert.True(Current == PanelType.ShopPanel && M.gameObject.activeSelf);
        Assert.Contains("SettingPanel is not part", phone.Do("tap goSettingBtn"));
        Assert.False(M.gameObject.activeSelf);
    }

    [Fact]
    public void PopUpsComeOnePerFocusInStackOrder()
    {
        using var phone = Past(d => { d.SetMonthCardGiftState(true); PlayerPrefs.SetInt("BuyMonthCardDate", DateTime.Now.Month); });
        string s = phone.Read();
        for (int i = 0; i < 6; i++)
        {
            // Each focus call pops at most one offer, so six calls, together with the output from
            // loading, give the next six codes.
            s += phone.Do(Main + "CurrentFocusPanel");
        }
        // The capture takes an optional minus sign because some pay codes are negative.
        var codes = System.Text.RegularExpressions.Regex.Matches(s, @"AutoPop_Show, PayCode=(-?\d+)").Select(m => m.Groups[1].Value);
        Assert.Equal(new[] { "-150", "-90", "5", "4", "3", "-200" }, codes.Take(6));
    }

    [Fact]
    public void MultiplierAnimationEndsCleanOrIsCutOffByHiding()
    {
        using var phone = Past(d => { PlayerPrefs.SetInt("ScoreMultiple", 2); });
        // Clean is the rest state after an animation: the new multiplier at normal scale, with the
        // change text and particle off.
        void Clean()
        {
            Assert.Equal(("X2", Vector3.one), (M.scoreMultipleText.text, M.scoreMultipleText.transform.localScale));
            Assert.False(M.scoreChangeText.gameObject.activeSelf || M.scoreChangeParticle.gameObject.activeSelf);
        }
        // Setting X1 first gives the animation a change from X1 to the saved X2.
        M.scoreMultipleText.text = "X1";
        phone.Do(Main + "ScoreMultipleChangeAnim", "wait 3.2");
        Assert.Equal("X2", M.scoreMultipleText.text);
        // At 3.2 s the text has already swapped to X2 but is still scaled up.
        Assert.True(M.scoreMultipleText.transform.localScale.x > 1.1f);
        phone.Do("wait 1");
        Clean();
        M.scoreMultipleText.text = "X1";
        // Hiding the panel part-way through must still leave the rest state.
        phone.Do(Main + "ScoreMultipleChangeAnim", "wait 2.2", "call UIManager.HidePanel MaininterfacePanel", "wait 2");
        Clean();
    }

    [Fact]
    public void ThirtyIdleSecondsSendTheIdleVideoAndInputRestartsTheCount()
    {
        using var phone = Past();
        // 20 + 20 = 40 idle seconds, but the key press at 20 s restarts the count, so neither
        // stretch reaches 30.
        Assert.DoesNotContain("ThirtySecondsVideo", phone.Do("wait 20", "key Space", "wait 20"));
        // Another 12 s makes 32 s since the key press, past 30, so the idle video event is sent.
        Assert.Contains("ADEvent(RewardVideoAD, ThirtySecondsVideo)", phone.Do("wait 12"));
    }

    [Theory]
    [InlineData(0, 0, true)]
    [InlineData(1, 0, true)]
    [InlineData(1, 1, false)]
    public void TaskTipShowsUntilTasksAndSuperRewardAreDone(int finished, int rewarded, bool tip)
    {
        using var phone = Past(d => { PlayerPrefs.SetInt("AllTaskFinishState", finished); PlayerPrefs.SetInt("IsGetedSupperReward", rewarded); });
        // The tip stays until both the tasks are finished and the super reward is taken: (0,0) and
        // (1,0) show it, (1,1) hides it.
        Assert.Equal(tip, On("taskTipObj"));
    }

    [Fact]
    public void SandBoxAndPropUpgradeCheck()
    {
        using var phone = Past(d => { d.AddPropNum(PropType.Energy, 150); d.SetCharacterPropLevel(1, 0, 10); });
        Assert.Contains("GameInfoEvent(SandBox", phone.Do(Main + "SandBoxBtnOnclick"));
        // Character prop 1 at level 10 cannot upgrade; prop 2 can with 150 energy but not with
        // 149, so its upgrade needs 150 here.
        Assert.False(M.CheckPropUpgradeById(1));
        Assert.True(M.CheckPropUpgradeById(2));
        D.ReducePropNum(PropType.Energy, 1);
        Assert.False(M.CheckPropUpgradeById(2));
    }

    [Theory]
    [InlineData(0, 0, 0, true, 0)]
    [InlineData(1, 0, 0, false, 1)]
    [InlineData(1, 1, 1, false, 1)]
    [InlineData(1, 1, 0, true, 0)]
    public void MonthCardButtonStateFollowsTheSave(int bought, int otherMonth, int autoRenew, bool before, int stillBought)
    {
        using var phone = Past(d =>
        {
            // otherMonth = 1 stores next month as the purchase month; for example, month 12 gives
            // 12 % 12 + 1 = 1.
            foreach (var (k, v) in new[] { ("MonthCardGiftBtnState", 1), ("MonthCardGiftState", bought), ("MonthCardGiftRewardsState", 1), ("MonthCardGiftAutoRenewState", autoRenew), ("BuyMonthCardDate", otherMonth == 1 ? DateTime.Now.Month % 12 + 1 : DateTime.Now.Month) })
            {
                PlayerPrefs.SetInt(k, v);
            }
        });
        // The before-get button shows only when no card counts as bought, and the after-get button
        // shows when one does.
        Assert.Equal(before, M.MonthCardGiftBtn.transform.Find("BeforeGetBtn").gameObject.activeSelf);
        Assert.Equal(!before, M.MonthCardGiftBtn.transform.Find("AfterGetBtn").gameObject.activeSelf);
        // A card bought in another month without auto-renew is no longer counted as bought after
        // load.
        Assert.Equal(stillBought == 1, D.GetMonthCardGiftState());
        // Worked: the rewards state stays true unless all three flags are 1, as in the third row,
        // where 1 + 1 + 1 = 3.
        Assert.Equal(bought + otherMonth + autoRenew < 3, D.GetMonthCardGiftRewardsState());
    }
}
