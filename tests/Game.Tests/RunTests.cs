/*
 * Exercises the run HUD and the panels that open during a run, plus GameController's start, pause
 * and resume. Most tests start a run from the main panel, then drive GameData fields and HUD
 * methods with call commands, stepping time with waits to reach checked points of the tweens.
 * Keypad presses during a run start power-ups and pick up treasures in the scene, as the asserts
 * show. Hud, Run and Save reread their singletons on each use because every Phone reloads the
 * scene.
 */
using DG.Tweening;
using UnityEngine;
using Xunit;

public class RunTests
{
    private static GameUIPanel Hud => GameUIPanel.Instance;
    private static GameData Run => GameData.Instance;
    private static PlayerData Save => PlayerData.Instance;
    /// <summary>
    /// The sound played most recently, used to tell whether the record sound fired.
    /// </summary>
    private static SoundName LastSound => AudioManager.Instance.LastSound;

    [Fact]
    public void RunHudShowsZeroesAndSavedTreasuresAndFollowsGameDataUntilHidden()
    {
        // One saved treasure lights only the first slot of the treasure strip.
        using var phone = new Phone(d => d.AddNormalTreasureCount(1));
        string show = phone.Do("call MaininterfacePanel.StartGameOnClick", "show");
        Assert.Contains("panel: GameUIPanel", show);
        Assert.Contains("scoreText \"0\"", show);
        Assert.Contains("energyText \"0\"", show);
        Assert.Contains("socreMultipleText \"X1\"", show);
        Assert.False(Hud.goPauseBtn.activeSelf);
        Assert.True(Hud.leftTreasureTran.GetChild(0).Find("Icon").gameObject.activeSelf);
        Assert.False(Hud.leftTreasureTran.GetChild(1).Find("Icon").gameObject.activeSelf);

        // At 0.2 s the new score and energy show, but the multiplier still reads X1 while scaled
        // up; by 0.5 s it reads X3.
        phone.Do("call GameData.ScoreCount 500", "call GameData.EnergyCount 7", "call GameData.ScoreMultiple 3", "wait 0.2");
        Assert.Equal("500", Hud.scoreText.text);
        Assert.Equal("7", Hud.energyText.text);
        Assert.Equal("X1", Hud.socreMultipleText.text);
        Assert.True(Hud.socreMultipleText.transform.localScale.x > 1.2f);
        phone.Do("wait 0.3");
        Assert.Equal("X3", Hud.socreMultipleText.text);

        // Once the HUD is hidden, GameData changes no longer reach its labels.
        phone.Do("call UIManager.HidePanel GameUIPanel", "call GameData.ScoreCount 900", "call GameData.EnergyCount 9", "call GameData.ScoreMultiple 5");
        Assert.Equal("0", Hud.scoreText.text);
        Assert.Equal("0", Hud.energyText.text);
        Assert.Equal("X3", Hud.socreMultipleText.text);
    }

    [Fact]
    public void LowerMultipleSwapsAtOnce()
    {
        using var phone = new Phone(Phone.PastGuide);
        // Once X4 has settled, a drop to X2 replaces the text at once, with no pop.
        phone.Do("call MaininterfacePanel.StartGameOnClick", "call GameData.ScoreMultiple 4", "wait 1.2", "call GameData.ScoreMultiple 2");
        Assert.Equal("X2", Hud.socreMultipleText.text);
    }

    [Fact]
    public void BestScorePanelSlidesInAndOutThenTheNewRecordShowsOnce()
    {
        using var phone = new Phone(d => { Phone.PastGuide(d); d.SetScoreHistoryRecord(1000); });
        // At 4.8 s the best-score panel is still off screen at x 550; 0.8 s later it has slid in
        // to 290, showing the record.
        phone.Do("call MaininterfacePanel.StartGameOnClick", "wait 4.8");
        Assert.Equal(550, Hud.recordTran.localPosition.x);
        phone.Do("wait 0.8");
        Assert.Equal(290, Hud.recordTran.localPosition.x);
        Assert.Equal("1000", Hud.recoredText.text);
        // Five seconds later it has slid out again.
        phone.Do("wait 5");
        Assert.Equal(550, Hud.recordTran.localPosition.x);

        // Near the record it returns showing what is left to beat: 1000 - 860 = 140.
        phone.Do("call GameData.ScoreCount 850", "call GameData.ScoreCount 860", "wait 0.6");
        Assert.Equal(290, Hud.recordTran.localPosition.x);
        Assert.Equal("140", Hud.recoredText.text);

        // Passing the record plays the record sound, grows the badge to full scale and sends the
        // panel out.
        phone.Do("call GameData.ScoreCount 1001", "wait 0.6");
        Assert.Equal(SoundName.NewRecord, LastSound);
        Assert.Equal(Vector3.one, Hud.newRecordTran.localScale);
        Assert.Equal(550, Hud.recordTran.localPosition.x);
        // Later scores do not replay the badge.
        phone.Do("call GameData.ScoreCount 1100");
        Assert.Equal(Vector3.one, Hud.newRecordTran.localScale);
    }

    [Fact]
    public void NoRecordBadgeInTheFirstFiveSecondsAndNoPanelWithoutABest()
    {
        using (var phone = new Phone(d => { Phone.PastGuide(d); d.SetScoreHistoryRecord(1000); }))
        {
            // Beating the record within the first five seconds plays no record sound; the panel is
            // on screen instead.
            phone.Do("call MaininterfacePanel.StartGameOnClick", "wait 1", "call GameData.ScoreCount 1200", "wait 0.6");
            Assert.NotEqual(SoundName.NewRecord, LastSound);
            Assert.Equal(290, Hud.recordTran.localPosition.x);
        }
        using (var phone = new Phone(Phone.PastGuide))
        {
            // Without a saved best, the panel never comes in.
            phone.Do("call MaininterfacePanel.StartGameOnClick", "wait 6", "call GameData.ScoreCount 50", "wait 0.6");
            Assert.Equal(550, Hud.recordTran.localPosition.x);
            Assert.NotEqual(SoundName.NewRecord, LastSound);
        }
    }

    [Fact]
    public void CountdownIconsLineUpInOrderOfArrival()
    {
        using var phone = new Phone(Phone.PastGuide);
        // Pickups arrive in the order 3, 1, 4, 2, and their icons are placed 180 apart in that
        // order.
        phone.Do("call MaininterfacePanel.StartGameOnClick", "key Keypad3", "key Keypad1", "key Keypad4", "key Keypad2");
        Assert.Equal(0, Hud.doublecoinFillAmount.transform.localPosition.x);
        Assert.Equal(180, Hud.magnetFillAmount.transform.localPosition.x);
        Assert.Equal(360, Hud.doublescoreFillAmount.transform.localPosition.x);
        Assert.Equal(540, Hud.aircraftFillAmount.transform.localPosition.x);
        // A magnet countdown of 3 shows a fill of 0.7.
        phone.Do("call GameUIPanel.MagnetCountDown 3");
        Assert.Equal(0.7f, Hud.magnetFillAmount.image.fillAmount, 3);
    }

    [Fact]
    public void EndedOrStoppedCountdownHidesAndFreesItsPlace()
    {
        using var phone = new Phone(Phone.PastGuide);
        phone.Do("call MaininterfacePanel.StartGameOnClick", "key Keypad1", "call GameUIPanel.SheildCountDown 0.25");
        Assert.Equal(0.75f, Hud.sheildFillAmount.image.fillAmount, 3);
        // A countdown of 0 hides the shield icon, and the next pickup's icon is placed at 180.
        phone.Do("call GameUIPanel.SheildCountDown 0", "key Keypad2");
        Assert.False(Hud.sheildFillAmount.gameObject.activeSelf);
        Assert.Equal(180, Hud.aircraftFillAmount.transform.localPosition.x);

        // Stopping twice raises nothing; the aircraft icon hides with its fill at 0, and the next
        // pickup again takes 180.
        phone.Do("call GameUIPanel.StopAircraftCountDown", "call GameUIPanel.StopAircraftCountDown", "key Keypad3");
        Assert.False(Hud.aircraftFillAmount.gameObject.activeSelf);
        Assert.Equal(0, Hud.aircraftFillAmount.image.fillAmount);
        Assert.Equal(180, Hud.doublecoinFillAmount.transform.localPosition.x);

        // The first icon ends; the next one takes the freed place instead of covering the second.
        phone.Do("call GameUIPanel.MagnetCountDown 0", "key Keypad4");
        Assert.Equal(0, Hud.doublecoinFillAmount.transform.localPosition.x);
        Assert.Equal(180, Hud.doublescoreFillAmount.transform.localPosition.x);
    }

    [Fact]
    public void TreasureFliesToItsSlotAndTheStripSlidesOut()
    {
        using var phone = new Phone(d => { Phone.PastGuide(d); d.AddNormalTreasureCount(1); });
        // Keypad0 picks up a treasure, which opens one more saved slot (two in all) and counts one
        // for the run.
        phone.Do("call MaininterfacePanel.StartGameOnClick", "key Keypad0");
        Assert.True(Hud.leftTreasureTran.gameObject.activeSelf);
        Assert.Equal(2, Save.GetMainTreasureItemDatas().FindAll(t => t.state == MainTreasureState.Open).Count);
        Assert.Equal(1, Run.treasureCount);
        // After 0.6 s the first slot has moved to 230 and the second lights up, with no flying
        // copy left behind.
        string show = phone.Do("wait 0.6", "show");
        Assert.Equal(230, Hud.leftTreasureTran.GetChild(0).localPosition.x);
        Assert.True(Hud.leftTreasureTran.GetChild(1).Find("Icon").gameObject.activeSelf);
        Assert.False(Hud.leftTreasureTran.GetChild(2).Find("Icon").gameObject.activeSelf);
        Assert.True(Hud.treasurePs.gameObject.activeSelf);
        Assert.DoesNotContain("treasureItemPrefab(Clone)", show);
        // 1.8 s later the strip has slid out and its fourth slot is back at 0.
        phone.Do("wait 1.8");
        Assert.False(Hud.leftTreasureTran.gameObject.activeSelf);
        Assert.Equal(0, Hud.leftTreasureTran.GetChild(3).localPosition.x);

        // A picked-up prop pops an item showing its icon and count.
        show = phone.Do("call GameUIPanel.GetPropItem icon_key 5", "wait 0.1", "show");
        Assert.Contains("iconItemPrefab(Clone)", show);
        Assert.Contains("countText \"+5\"", show);
        Assert.Contains("icon [icon_key]", show);
        // The item goes about two seconds after it pops.
        Assert.DoesNotContain("(Clone)", phone.Do("wait 2", "show"));
    }

    [Fact]
    public void PauseButtonAsksForThePausePanelOnPress()
    {
        using var phone = new Phone(Phone.PastGuide);
        Assert.Contains("PausePanel", phone.Do("call MaininterfacePanel.StartGameOnClick", "tap goPauseBtn"));
    }

    [Fact]
    public void PauseIsRefusedInTheFirstGameWhileTheCameraAnimatesAndWhenDead()
    {
        using var phone = new Phone(Phone.PastGuide);
        phone.Do("call MaininterfacePanel.StartGameOnClick");
        // Pause is refused while the camera animates and while the player is dead.
        Assert.DoesNotContain("PausePanel", phone.Do("call PlayerCamera.isUsingAnimatorFollowing True", "tap goPauseBtn"));
        Assert.DoesNotContain("PausePanel", phone.Do("call PlayerCamera.isUsingAnimatorFollowing False", "call GameData.IsDead True", "tap goPauseBtn"));
        // It is also refused in a first game; the record sound played just before stays the last
        // sound, so the refused tap plays no other.
        phone.Do("call GameData.IsDead False", "call PlayerData.SetIsFirstEnterGame True", "call AudioManager.PlaySound NewRecord");
        Assert.DoesNotContain("PausePanel", phone.Do("tap goPauseBtn"));
        Assert.Equal(SoundName.NewRecord, LastSound);
    }

    [Fact]
    public void LinkEffectTextSlidesThroughAndTheEquippedPlaneShowsTenSecondsIn()
    {
        using var phone = new Phone(Phone.PastGuide);
        // Plane 2 is equipped; 0.4 s after the call, the banner shows the given text centred at x
        // 0.
        phone.Do("call MaininterfacePanel.StartGameOnClick", "call EquipmentMgr.curPlaneId 2", "call GameUIPanel.ShowLinkEffect 连携 测试", "wait 0.4");
        Assert.Equal("连携 测试", Hud.linkEffectTxt.text);
        Assert.Equal(0, Hud.linkEffectTran.localPosition.x);
        // 1.8 s after the call the banner is gone; at 9.5 s it is still hidden; at 10.2 s it shows
        // again with the equipped plane's link text.
        phone.Do("wait 1.4");
        Assert.False(Hud.linkEffectTran.gameObject.activeSelf);
        phone.Do("wait 7.7");
        Assert.False(Hud.linkEffectTran.gameObject.activeSelf);
        phone.Do("wait 0.7");
        Assert.True(Hud.linkEffectTran.gameObject.activeSelf);
        Assert.Equal(EquipPlaneData.Instance.GetLinkEffect(2), Hud.linkEffectTxt.text);
    }

    [Fact]
    public void FreeGiftGivesEighteenKeysSavesAndResumes()
    {
        // These two flags turn on the finger guide and the breathing tween on the button.
        using var phone = new Phone(d => { Phone.PastGuide(d); PlayerPrefs.SetInt("PlayFingerGuideState", 1); PlayerPrefs.SetInt("PlayBreathingEffectState", 1); });
        var gift = Phone.Get<FreeCheckPointGift>();
        string show = phone.Do("call MaininterfacePanel.StartGameOnClick", "call GameController.Pause", "call UIManager.ShowPanel FreeCheckPointGift", "show");
        Assert.Contains("keyCountText \"X18\"", show);
        Assert.True(gift.fingerGuide.gameObject.activeSelf && gift.shouzhiPs.gameObject.activeSelf);
        Assert.True(DOTween.IsTweening(gift.buttonPs.transform.GetChild(0)));

        // Taking the gift saves 18 keys and the gift state, resumes the run, hides the gift and
        // stops the tween.
        phone.Do("call FreeCheckPointGift.GetOnClick");
        Assert.Equal(18, Save.GetPropNum(PropType.Key));
        Assert.False(Run.IsPause);
        Assert.False(gift.gameObject.activeSelf);
        Assert.False(DOTween.IsTweening(gift.buttonPs.transform.GetChild(0)));
        string file = phone.Saved();
        Assert.Contains("\"PropNumKey\": 18", file);
        Assert.Contains("\"FreeCheckPointGiftState\": 1", file);
    }

    [Fact]
    public void FreeGiftCloseGivesNothingAndItsEffectsFollowSaveAndPayVersion()
    {
        using var phone = new Phone(Phone.PastGuide);
        var gift = Phone.Get<FreeCheckPointGift>();
        // With fresh flags, the finger guide is off and the button effect shows without the
        // breathing tween.
        phone.Do("call GameController.Pause", "call UIManager.ShowPanel FreeCheckPointGift");
        Assert.False(gift.fingerGuide.gameObject.activeSelf);
        Assert.True(gift.buttonPs.gameObject.activeSelf);
        Assert.False(DOTween.IsTweening(gift.buttonPs.transform.GetChild(0)));
        // Closing gives nothing and resumes the run.
        phone.Do("call FreeCheckPointGift.CloseOnClick");
        Assert.Equal(0, Save.GetPropNum(PropType.Key));
        Assert.False(Run.IsPause);

        // The loaded setting outlives the scene (as a Unity asset does), so it is set back.
        phone.Do("call PlatformSetting.PayVersionType ShenHe", "call UIManager.ShowPanel FreeCheckPointGift", "call PlatformSetting.PayVersionType LiBaoBai");
        // Under the ShenHe pay version, the button effect is hidden.
        Assert.False(gift.buttonPs.gameObject.activeSelf);
    }

    [Fact]
    public void LastFlyAdStartsThePlaneAndTheLastFlight()
    {
        using var phone = new Phone(Phone.PastGuide);
        // Opening the last-fly panel while dead pauses the run and sets the time scale to 0.
        string log = phone.Do("call MaininterfacePanel.StartGameOnClick", "call GameData.IsDead True", "call UIManager.ShowPanel LastFlyPanel");
        Assert.Contains("ADEvent(NativeStartAD, LastFlyStart)", log);
        Assert.True(Run.IsPause);
        Assert.Equal(0, GameTime.Instance.TimeScale);
        Assert.Contains("ShowVideo(adLastFly)", phone.Do("tap goAdBtn"));
        // A watched video ends the offer, hides the panel, revives the player and starts the
        // plane.
        log = phone.Do("call AdvertisementControl.VideoFinish True");
        Assert.Contains("ADEvent(NativeEndAD, LastFlyEnd)", log);
        Assert.Contains("StartFly: LastFly", log);
        Assert.False(Phone.Find("LastFlyPanel").activeSelf);
        Assert.False(Run.IsDead || Run.IsPause);
        Assert.True(EquipmentMgr.Instance.isPlaneRunning);
    }

    [Fact]
    public void LastFlyRefusedClosedOrCancelledLeadsToRevival()
    {
        using var phone = new Phone(Phone.PastGuide);
        phone.Do("call MaininterfacePanel.StartGameOnClick");
        // Three ways to turn the offer down: a declined video, the close button and the cancel
        // button.
        foreach (string[] answer in new[] { new[] { "tap goAdBtn", "call AdvertisementControl.VideoFinish False" }, new[] { "tap goCloseBtn" }, new[] { "tap goCanelBtn" } })
        {
            phone.Do("call GameData.IsDead True", "call UIManager.ShowPanel LastFlyPanel");
            string log = phone.Do(answer);
            // Each one leads to the revival panel and ends the offer without flying, resuming with
            // the player still dead.
            Assert.Contains("ResurreecPanel", log);
            Assert.Contains("LastFlyEnd", log);
            Assert.DoesNotContain("StartFly", log);
            Assert.False(Run.IsPause);
            Assert.True(Run.IsDead);
        }
    }

    [Fact]
    public void GameControllerStartsPausesAndResumesTheRun()
    {
        using var phone = new Phone(Phone.PastGuide);
        // StartRun clears the leftovers of an earlier run: score, treasures, death and pause.
        phone.Do("call GameData.ScoreCount 300", "call GameData.treasureCount 2", "call GameData.IsDead True", "call GameController.Pause", "call GameController.StartRun");
        Assert.Equal(0, Run.ScoreCount);
        Assert.Equal(0, Run.treasureCount);
        Assert.False(Run.IsDead || Run.IsPause);
        Assert.True(PlayerController.Instance.gameObject.activeSelf);
        // Pause freezes game time, and Resume sets it back to 1.
        phone.Do("call GameController.Pause");
        Assert.True(Run.IsPause);
        Assert.Equal(0, GameTime.Instance.TimeScale);
        phone.Do("call GameController.Resume");
        Assert.False(Run.IsPause);
        Assert.Equal(1, GameTime.Instance.TimeScale);
    }
}
