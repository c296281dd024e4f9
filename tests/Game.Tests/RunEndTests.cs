/*
 * Covers the end-of-run score panel: a test loads a save, writes a run's energy, score and
 * counters into GameData with commands, opens the panel and checks the count-up, the save, the
 * buttons and the printed events. Run places any extra setup commands first and the energy, score
 * and open commands last, so the panel opens on the values just set. P looks the panel up in the
 * live scene on each use, because every Phone reloads it. Waits of two or three seconds let the
 * count-up tweens finish before text is checked.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunEndTests
{
    private static GameEndingScorePanel P => Phone.Get<GameEndingScorePanel>();
    private static PlayerData D => PlayerData.Instance;
    private const string Open = "call UIManager.ShowPanel GameEndingScorePanel";

    /// <summary>
    /// Score defaults to 10; extra commands run before GameData is filled and the panel opened.
    /// </summary>
    private static string Run(Phone phone, int energy, float score = 10, params string[] more)
    {
        return phone.Do(more.Concat(new[] { "call GameData.EnergyCount " + energy, "call GameData.ScoreCount " + score, Open }).ToArray());
    }

    [Fact]
    public void ResultsCountUpSaveTheRecordAndReportTheRun()
    {
        using var phone = new Phone(d => { Phone.PastGuide(d); d.SetScoreHistoryRecord(1000); });
        // The record particle is switched off first, so finding it on later proves that the new
        // record started it.
        P.breakRecordPs.gameObject.SetActive(false);
        // 1234.6 beats the saved 1000 and is rounded to 1235 in the save and in the labels.
        string shown = Run(phone, 130, 1234.6f, "call GameData.checkPointCount 3", "call GameData.rebornTimes 1");
        Assert.Contains("ADEvent(BannerEnd, LevelEnd)", shown);
        Assert.Contains("ADEvent(SceneVideoAD, PassGiftStart)", shown);
        Assert.Contains("CollectInfoEvent(Level_End, Level=1)", shown);
        Assert.Contains("CollectInfoEvent(Level_Check, Count=3)", shown);
        Assert.Contains("CollectInfoEvent(Reborn, Count=1)", shown);
        // The run's energy is in the save as soon as the panel opens, before the count-up shows
        // it.
        Assert.Equal(130, D.GetPropNum(PropType.Energy));
        Assert.Equal(1235, D.GetScoreHistoryRecord());
        Assert.Equal(1235, D.GetSeasonScore());
        // Music stays paused while the results count up.
        Assert.True(AudioManager.Instance.IsMusicPaused);
        string done = phone.Do("wait 3", "show");
        Assert.Contains("scoreText \"1235\"", done);
        Assert.Contains("energyCountText \"+  130\"", done);
        Assert.Contains("scoreMultipleText \"X1\"", done);
        // Worked: 130 energy costs 130 / 60 = 2, plus 1, so 3 keys to double.
        Assert.Contains("costKeyCountText \"3\"", done);
        Assert.Contains("\"最高分 1235\"", done);
        Assert.Equal(Vector3.one, P.breakRecordTran.localScale);
        Assert.True(P.breakRecordPs.gameObject.activeSelf);
        Assert.False(AudioManager.Instance.IsMusicPaused);
        Assert.Equal(MusicName.UIBackground, AudioManager.Instance.CurrentMusic);
        // Finishing the count-up does not add the energy a second time.
        Assert.Equal(130, D.GetPropNum(PropType.Energy));
    }

    [Theory]
    [InlineData(0, "0")]
    [InlineData(60, "2")]
    public void KeyCostIsOnePerSixtyEnergyPlusOneButZeroForNone(int energy, string cost)
    {
        using var phone = new Phone(Phone.PastGuide);
        Run(phone, energy);
        // Worked: 0 energy costs 0 keys; 60 energy costs 60 / 60 + 1 = 2.
        Assert.Equal(cost, P.costKeyCountText.text);
    }

    [Fact]
    public void ScoreBelowTheBestSavesOnlyTheSeasonScoreAndPlaysNoBadge()
    {
        using var phone = new Phone(d => { Phone.PastGuide(d); d.SetScoreHistoryRecord(5000); d.SetSeasonScore(100); });
        Run(phone, 0, 300);
        phone.Do("wait 3");
        Assert.Equal(5000, D.GetScoreHistoryRecord());
        // The season score takes the run's 300, while the best stays at 5000.
        Assert.Equal(300, D.GetSeasonScore());
        // The badge stays at zero scale because no record was broken.
        Assert.Equal(Vector3.zero, P.breakRecordTran.localScale);
    }

    [Fact]
    public void ANewRunWithinTheDelayKeepsTheUiMusicOff()
    {
        using var phone = new Phone(Phone.PastGuide);
        Run(phone, 10);
        // A run started within three seconds of opening keeps the menu music from coming back.
        phone.Do("call GameController.StartRun", "wait 3");
        Assert.True(AudioManager.Instance.IsMusicPaused);
    }

    [Fact]
    public void TreasurePopsInFirstAndTheCountWaitsWithoutTheDelaysAddingUp()
    {
        using var phone = new Phone(Phone.PastGuide);
        // With two treasures, the treasure part shows first and the score label is still empty.
        Run(phone, 10, 10, "call GameData.treasureCount 2");
        Assert.True(P.treasureTran.gameObject.activeSelf);
        Assert.Equal("2", P.treasureCountText.text);
        Assert.Equal("", P.scoreText.text);
        // Hiding and reopening must not add another delay to the first tween, so it stays at 0.8
        // s.
        phone.Do("wait 3", "call UIManager.HidePanel GameEndingScorePanel", Open);
        Assert.Equal(0.8f, P.dotweenList[0].delayTime, 3);
        phone.Do("wait 3");
        Assert.Equal("10", P.scoreText.text);
    }

    [Theory]
    [InlineData(true, true, true, "AdvertiseRewardBtn")]
    [InlineData(false, true, false, "doubleRewardBtn")]
    [InlineData(true, false, true, null)]
    public void ExactlyOneDoubleButtonOnceTheOpenTreasureGuideIsDone(bool adOn, bool guideDone, bool ranking, string button)
    {
        using var phone = new Phone(d => { Phone.PastGuide(d); d.SetUIGuideNowOpenTreasureState(guideDone); d.SetUIGuideRankingState(ranking); });
        string shown = Run(phone, 10, 10, "call AdvertisementData.SetSwitch gameEnd " + adOn);
        // Rows: with the ad switch on and the open-treasure guide done, the ad button shows; with
        // the switch off, the key double button shows and reports its show event; with the guide
        // not done, neither shows.
        Assert.Equal(button == "AdvertiseRewardBtn", P.AdvertiseRewardBtn.activeSelf);
        Assert.Equal(button == "doubleRewardBtn", P.doubleRewardBtn.activeSelf);
        Assert.Equal(button == "doubleRewardBtn", shown.Contains("AD_Double_Up_Show"));
        // The rank button follows the ranking guide flag alone.
        Assert.Equal(ranking, P.rankBtn.activeSelf);
    }

    [Fact]
    public void DoubleWithKeysTakesTheKeysAndAddsTheRunEnergyOnceMore()
    {
        // 5 keys are enough for the 3-key cost of a 130-energy run; gameEnd is off, so the key
        // double button is the one shown.
        using var phone = new Phone(d => { Phone.PastGuide(d); d.AddPropNum(PropType.Key, 5); });
        Run(phone, 130, 10, "call AdvertisementData.SetSwitch gameEnd false");
        string shown = phone.Do("wait 3", "call GameEndingScorePanel.DoubleEnergyOnClick", "wait 2", "show");
        Assert.Contains("CollectInfoEvent(Double_Up, Level=1)", shown);
        // Worked: 130 × 2 = 260 energy and 5 - 3 = 2 keys left, and the cost label is gone after
        // doubling.
        Assert.Contains("energyCountText \"+  260\"", shown);
        Assert.Contains("currentKeyCountText \"2\"", shown);
        Assert.DoesNotContain("costKeyCountText", shown);
        Assert.Equal(2, D.GetPropNum(PropType.Key));
        Assert.Equal(260, D.GetPropNum(PropType.Energy));
    }

    [Theory]
    [InlineData(true, PanelType.PropNotEnoughPanel)]
    [InlineData(false, PanelType.ShopSecondSurePanel)]
    public void DoubleWithTooFewKeysLeadsToKeysOrTheKeyOffer(bool getKeyAd, PanelType panel)
    {
        using var phone = new Phone(Phone.PastGuide);
        // With no keys saved, doubling cannot be paid, and the getKey switch decides which panel
        // is offered instead.
        Run(phone, 130, 10, "call AdvertisementData.SetSwitch getKey " + getKeyAd);
        string shown = phone.Do("call GameEndingScorePanel.DoubleEnergyOnClick", "show");
        Assert.Equal(panel, UIManager.Instance.CurrentPanelType);
        Assert.Contains(getKeyAd ? "tipText \"Key不足\"" : "offerText \"ThreeHundredTwentyFiveKey\"", shown);
        // Neither path changes the energy.
        Assert.Equal(130, D.GetPropNum(PropType.Energy));
    }

    [Fact]
    public void TripleByAdAddsTwiceTheRunEnergyAndAFailedAdNothing()
    {
        using var phone = new Phone(Phone.PastGuide);
        Run(phone, 50);
        // A declined video leaves the 50 energy as it was.
        string shown = phone.Do("wait 3", "call GameEndingScorePanel.AdvertiseBtnOnClick", "call AdvertisementControl.VideoFinish False");
        Assert.Contains("Android: ShowVideo(gameEnd)", shown);
        Assert.Equal(50, D.GetPropNum(PropType.Energy));
        phone.Do("call GameEndingScorePanel.AdvertiseBtnOnClick", "call AdvertisementControl.VideoFinish True", "wait 2");
        // Worked: a watched video adds twice the run's energy, 50 + 2 × 50 = 150, and hides the ad
        // button.
        Assert.Equal(150, D.GetPropNum(PropType.Energy));
        Assert.Equal("+  150", P.energyCountText.text);
        Assert.False(P.AdvertiseRewardBtn.activeSelf);
        // After the reward has been taken, closing reports no close event.
        Assert.DoesNotContain("AD_Double_Up_Close", phone.Do("call GameEndingScorePanel.CloseOnClick"));
    }

    [Fact]
    public void CloseWithoutDoublingShowsTheMainPanelAndReportsClose()
    {
        using var phone = new Phone(Phone.PastGuide);
        Run(phone, 50);
        Assert.Contains("CollectInfoEvent(AD_Double_Up_Close, state=Close)", phone.Do("call GameEndingScorePanel.CloseOnClick"));
        // Closing without doubling hides the panel, shows the main panel and sends the character
        // jump-in.
        Assert.False(P.gameObject.activeSelf);
        Assert.True(Phone.Get<MaininterfacePanel>().gameObject.activeSelf);
        Assert.True(CharacterShowManager.Instance.isCurRoleJumpIn);
    }

    [Fact]
    public void RankingHidesThePanelAndAsksForTheRankingPanel()
    {
        using var phone = new Phone(Phone.PastGuide);
        Run(phone, 50);
        Assert.Contains("RankingPanel is not part of this code", phone.Do("call GameEndingScorePanel.RankingOnClick"));
        Assert.False(P.gameObject.activeSelf);
    }

    [Fact]
    public void FocusPopsTheGiftOffersOneAtATime()
    {
        // New at load, so the main panel queues no bag; the run leaves a player past the guide.
        using var phone = new Phone(d => { Phone.PastGuide(d); d.SetIsNewPlayer(true); });
        string shown = Run(phone, 10, 10, "call PlayerData.SetIsNewPlayer false");
        // Only the first gift offer pops when the panel opens.
        Assert.Contains("Gift_AutoPop_Show, PayCode=5", shown);
        Assert.DoesNotContain("PayCode=4", shown);
        // Each closed confirm panel pops the next offer, 4 then 3; after the last one, the score
        // panel is current again.
        Assert.Contains("PayCode=4", phone.Do("call ShopSecondSurePanel.CloseOnClick"));
        Assert.Contains("PayCode=3", phone.Do("call ShopSecondSurePanel.CloseOnClick"));
        phone.Do("call ShopSecondSurePanel.CloseOnClick");
        Assert.Equal(PanelType.GameEndingScorePanel, UIManager.Instance.CurrentPanelType);
    }

    [Fact]
    public void FirstGuidedRunGivesItsRewardAndLeadsToTheBuildUpgradeGuide()
    {
        // Only the first-start guide flag is set, which makes this the first guided run.
        using var phone = new Phone(d => d.SetUIGuideFirstStartGameState(true));
        string shown = Run(phone, 40, 10, "call GameData.checkPointCount 2");
        Assert.Contains("GameInfoEvent(FirstLevelEnd, CheckPoint_Num=2)", shown);
        shown = phone.Do("show");
        Assert.Contains("panel: ExtraRewardPanel", shown);
        // The extra reward panel lists a single item, 10 keys.
        Assert.Contains("iconArr0 [icon_key]", shown);
        Assert.Contains("countArr0 \"+10\"", shown);
        Assert.DoesNotContain("iconArr1", shown);
        phone.Do("call ExtraRewardPanel.GetOnclick");
        Assert.Equal(10, D.GetPropNum(PropType.Key));
        // Taking it saves 10 keys, hides the panel and moves the guide finger on to the build
        // upgrade step.
        Assert.True(UIGuide.Instance.fingerAnimation.gameObject.activeSelf);
        Assert.False(Phone.Get<ExtraRewardPanel>().gameObject.activeSelf);
        Assert.Equal(GuideStep.EnterBuildUpgrade, UIGuide.Instance.curGuideStep);
    }

    [Theory]
    [InlineData(2, "SecondLevelEnd", "+500|+10", PropType.Energy, 540, "EnterTreasure")]
    [InlineData(3, "ThirdLevelEnd", "+800|+5", PropType.Crystal, 5, "SecondEnterTreasure")]
    [InlineData(4, "ForthLevelEnd", "+30|+10", PropType.Key, 30, null)]
    public void LaterGuidedRunsGiveTheirStageRewardsAndTheNextStep(int stage, string levelEnd, string counts, PropType prop, int have, string step)
    {
        using var phone = new Phone(d =>
        {
            // These flags make this the stage-th guided run; stages 3 and 4 also need the earlier
            // start and treasure flags set.
            d.SetUIGuideFirstStartGameState(true); d.SetUIGuideSecondStartGameState(true); d.SetUIGuideBuildUpgradeState(true);
            d.SetUIGuideThirdStartGameState(stage >= 3); d.SetUIGuideEnterTreasureState(stage >= 3);
            d.SetUIGuideFourthStartGameState(stage >= 4); d.SetUIGuideSecondEnterTreasureState(stage >= 4);
        });
        // The bottom bar is hidden first so that its return can be checked.
        BottomParts.Instance.HidePanel();
        string shown = Run(phone, 40);
        Assert.Contains("GameInfoEvent(" + levelEnd, shown);
        // Only stage 4 finishes the guide and clears the new-player flag.
        Assert.Equal(stage == 4, shown.Contains("GameInfoEvent(GuideFinish"));
        Assert.Equal(stage != 4, D.GetIsNewPlayer());
        var panel = Phone.Get<ExtraRewardPanel>();
        Assert.Equal(counts, panel.countArr[0].text + "|" + panel.countArr[1].text);
        phone.Do("call ExtraRewardPanel.GetOnclick");
        // Worked for stage 2: 40 run energy + 500 reward = 540 energy; stage 3 gives 5 crystals
        // and stage 4 gives 30 keys.
        Assert.Equal(have, D.GetPropNum(prop));
        // The bottom bar returns only after the last guided run, which sets no next guide step.
        Assert.Equal(step == null, BottomParts.Instance.gameObject.activeSelf);
        if (step != null)
        {
            Assert.Equal(Enum.Parse<GuideStep>(step), UIGuide.Instance.curGuideStep);
        }
    }

    [Fact]
    public void HidingStopsTheCountAndParticlesAndClearsTheRun()
    {
        // A record of 1 means the run's 900 breaks it.
        using var phone = new Phone(d => { Phone.PastGuide(d); d.SetScoreHistoryRecord(1); });
        P.breakRecordPs.gameObject.SetActive(false);
        Run(phone, 100, 900, "call GameData.checkPointCount 4", "call EquipmentMgr.StartRun");
        // After 1.5 s the score has finished counting but the energy is still counting.
        phone.Do("wait 1.5");
        string energy = P.energyCountText.text;
        Assert.Equal("900", P.scoreText.text);
        Assert.NotEqual("+  100", energy);
        // Hiding mid-count freezes the energy text, turns off both particles and clears the run's
        // checkpoint count, the plane model and the bottom bar.
        phone.Do("call UIManager.HidePanel GameEndingScorePanel", "wait 2");
        Assert.Equal(energy, P.energyCountText.text);
        Assert.False(P.breakRecordPs.gameObject.activeSelf);
        Assert.False(P.paiHnagBangPs.gameObject.activeSelf);
        Assert.Equal(0, GameData.Instance.checkPointCount);
        Assert.False(EquipmentMgr.Instance.planeModel.gameObject.activeSelf);
        Assert.False(BottomParts.Instance.gameObject.activeSelf);
    }
}
