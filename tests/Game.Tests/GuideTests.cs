/*
 * Steps through the first-run tutorial driven by UIGuide and checks which guide object each state
 * shows, which flags PlayerData saves and which analytics lines the harness prints. Each test
 * starts a Phone either fresh or with a setup from Flags, which sets the named guide flags by
 * reflection so the guide resumes at a later step, then sends commands with Do and reads Guide,
 * Data, UIManager and PlayerPrefs. Active follows activeInHierarchy, so a step object counts as
 * hidden also when a parent is off. The set of flags given decides where the guide starts, as the
 * SecondOpenTreasure test checks directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GuideTests
{
    private static UIGuide Guide => UIGuide.Instance;
    private static PlayerData Data => PlayerData.Instance;

    /// <summary>A new player with the named guide flags (SetUIGuide{name}State) set, past the first game.</summary>
    private static Action<PlayerData> Flags(params string[] names) => d =>
    {
        foreach (string n in names)
        {
            // The setter is found by building its name, so a misspelt flag makes GetMethod return
            // null and Invoke throw a NullReferenceException.
            typeof(PlayerData).GetMethod("SetUIGuide" + n + "State").Invoke(d, new object[] { true });
        }
        // Marks the first game as played, which a fresh player only gets at the Go step.
        d.SetIsFirstEnterGame(false);
    };

    private static bool Active(string name) => Phone.Find(name).activeInHierarchy;

    [Fact]
    public void FirstLaunchPointsAtStartAndStartsTheRun()
    {
        using var phone = new Phone();
        Assert.True(Active("StartGameObj"));
        // A fresh player sees the start pointer over a background whose alpha is 0.
        Assert.Equal(0f, Guide.BgImage.color.a);
        // Starting reports the first start event and logs game 1, sets the first start flag, hides
        // the pointer and moves to GameUIPanel with the player active.
        string s = phone.Do("call UIGuide.StartGameOnClick");
        Assert.Contains("GameInfoEvent(FirstStartLevel", s);
        Assert.Contains("进行第 1 次游戏", s);
        Assert.True(Data.GetUIGuideFirstStartGameState());
        Assert.False(Active("StartGameObj"));
        Assert.Equal(PanelType.GameUIPanel, UIManager.Instance.CurrentPanelType);
        Assert.True(PlayerController.Instance.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(1, "SecondStartLevel")]
    [InlineData(2, "ThirdStartLevel")]
    [InlineData(4, "ForthStartLevel")]
    public void StartGameSetsTheFirstUnsetFlag(int set, string gameEvent)
    {
        // With set = 1 only the first flag is on, so the click sets SecondStartGame and sends
        // SecondStartLevel; set = 2 sets ThirdStartGame; set = 4 has all four on and still sends
        // ForthStartLevel.
        string[] names = { "FirstStartGame", "SecondStartGame", "ThirdStartGame", "FourthStartGame" };
        using var phone = new Phone(Flags(names.Take(set).ToArray()));
        Assert.Contains("GameInfoEvent(" + gameEvent + ",", phone.Do("call UIGuide.StartGameOnClick"));
        // Math.Min keeps the index at 3 when set is 4, where the fourth flag was already on.
        Assert.True((bool)typeof(PlayerData).GetMethod("GetUIGuide" + names[Math.Min(set, 3)] + "State").Invoke(Data, null));
        // For set 1 or 2 the fourth flag must still be unset; for set 4 it stays set.
        Assert.Equal(set < 3, !Data.GetUIGuideFourthStartGameState());
    }

    [Fact]
    public void SwipeInTheStepsDirectionResumesAndHandsItOn()
    {
        using var phone = new Phone();
        // Pauses the run before showing the up swipe step, as the guide does during play.
        phone.Do("call UIGuide.StartGameOnClick", "call GameController.Pause", "call UIGuide.Show GameUpOperation");
        Assert.True(Active("GameUpOperationObj"));
        // Dragging from (100,100) to (100,200) moves 100 pixels up, the step's direction: the step
        // and the guide hide, time runs at scale 1 again, the game unpauses and Up is handed to
        // the player as GuidePlayerInput.
        phone.Do("drag 100 100 100 200");
        Assert.False(Active("GameUpOperationObj"));
        Assert.False(Active("UIGuide"));
        Assert.Equal(1, GameTime.Instance.TimeScale);
        Assert.False(GameData.Instance.IsPause);
        Assert.Equal(PlayerInputType.Up, PlayerController.Instance.playerInputController.GuidePlayerInput);
    }

    [Theory]
    [InlineData("drag 100 100 100 40")]   // the wrong way
    [InlineData("drag 100 100 101 100")]  // under 2 pixels, then released: a click
    [InlineData("drag 100 100 100 100")]  // a press and release without moving: a click
    public void OtherInputLeavesTheSwipeStep(string drag)
    {
        using var phone = new Phone();
        // After any of these inputs the game stays paused, the step stays shown and no guide input
        // is passed on.
        phone.Do("call UIGuide.StartGameOnClick", "call GameController.Pause", "call UIGuide.Show GameUpOperation", drag);
        Assert.True(Active("GameUpOperationObj"));
        Assert.True(GameData.Instance.IsPause);
        Assert.Equal(PlayerInputType.Null, PlayerController.Instance.playerInputController.GuidePlayerInput);
    }

    [Fact]
    public void GoClearsTheFirstGameAndHidesLater()
    {
        using var phone = new Phone();
        // Touch is turned off first so the test can see the Go step turn it back on.
        PlayerController.Instance.playerInputController.isCanTouch = false;
        phone.Do("call UIGuide.StartGameOnClick", "call UIGuide.Show GameStartOperation");
        Assert.True(Active("GoObj"));
        Assert.False(Data.GetIsFirstEnterGame());
        // GetInt defaults to 1 here, so reading 0 shows the cleared flag was written to
        // PlayerPrefs.
        Assert.Equal(0, PlayerPrefs.GetInt("IsFirstEnterGame", 1));
        Assert.True(PlayerController.Instance.playerInputController.isCanTouch);
        // Go is still shown 1.3 seconds after it appears and is gone by 1.6.
        phone.Do("wait 1.3");
        Assert.True(Active("GoObj"));
        phone.Do("wait 0.3");
        Assert.False(Active("GoObj"));
    }

    [Theory]
    [InlineData(false, "BuildingUpgrade")]
    [InlineData(true, "SecondBuildingUpgrade")]
    public void BuildStepsUpgradeTheBuildingItem(bool second, string gameEvent)
    {
        // The second case sets a long chain of flags so the guide resumes at the second build step
        // on the main panel; the first case sets only FirstStartGame and reaches the build step
        // through the end of a run.
        using var phone = new Phone(second ? Flags("FirstStartGame", "SecondStartGame", "ThirdStartGame", "BuildUpgrade", "EnterTreasure",
            "OpenTreasure", "NowOpenTreasure", "CharacterUpgrade", "SecondEnterTreasure", "SecondOpenTreasure") : Flags("FirstStartGame"));
        if (second)
        {
            // On the main panel: the finger points at the main panel's build entry.
            Assert.True(Active("MainEnterBuildObj"));
            Assert.True(Guide.fingerAnimation.gameObject.activeInHierarchy);
        }
        else
        {
            // Scoring 100, opening the ending panel and collecting the extra reward brings up the
            // build step, and the back key is disabled while it shows.
            phone.Do("call GameData.ScoreCount 100", "call UIManager.ShowPanel GameEndingScorePanel", "wait 1", "call ExtraRewardPanel.GetOnclick");
            Assert.True(Active("EnterBuildObj"));
            Assert.False(UIManager.Instance.isCanBack);
            // The finger plays this step's move, turned over, from (-60,90) towards (-30,60).
            Transform finger = Guide.fingerAnimation.transform;
            // A rotation of 180 and an x between -60 and -30 place the finger inside this step's
            // move.
            Assert.Equal(180f, finger.localEulerAngles.z);
            Assert.InRange(finger.localPosition.x, -60f, -30f);
        }
        phone.Do("call UIGuide.EnterBuildPanelOnClick");
        Assert.True(second ? Data.GetUIGuideSecondBuildUpgradeState() : Data.GetUIGuideBuildUpgradeState());
        Assert.Equal(PanelType.BuildingDetailPanel, UIManager.Instance.CurrentPanelType);
        Assert.True(Active("BuildUpgradeObj"));
        // The upgrade sends the matching event, the item shows level 1, and the guide returns to
        // the main panel with back enabled again.
        string s = phone.Do("call UIGuide.BuildUpradeOnClick", "show");
        Assert.Contains("GameInfoEvent(" + gameEvent + ",", s);
        Assert.Contains("itemLevelText \"Lv1 ", s);
        Assert.Equal(PanelType.MaininterfacePanel, UIManager.Instance.CurrentPanelType);
        Assert.True(UIManager.Instance.isCanBack);
    }

    [Fact]
    public void TreasureStepsOpenTheFirstChestForKeys()
    {
        // Flags up to BuildUpgrade plus one normal chest make closing the reward panel lead to the
        // treasure step.
        using var phone = new Phone(d => { Flags("FirstStartGame", "SecondStartGame", "BuildUpgrade")(d); d.AddNormalTreasureCount(1); });
        phone.Do("call ExtraRewardPanel.ClosePanel");
        Assert.True(Active("EnterTreasureObj"));
        // The finger sits 30 to 50 units below the treasure entry.
        Assert.InRange(Guide.fingerAnimation.transform.localPosition.y - Phone.Find("EnterTreasureObj").transform.localPosition.y, -50f, -30f);
        string s = phone.Do("call UIGuide.EnterTreasureOnClick", "wait 0.2");
        Assert.True(Data.GetUIGuideEnterTreasureState());
        Assert.Contains("UnlockTreasure, Num_Chest=1", s);
        Assert.True(Active("OpenTreasureObj"));
        // The back key leaves the chest panel and its step up.
        phone.Do("call UIGuide.OpenTreasureOnClick", "key Escape");
        Assert.Equal(PanelType.MainTreasureProbabilityPanel, UIManager.Instance.CurrentPanelType);
        Assert.True(Active("QuickOpenTreasureObj"));
        phone.Do("call UIGuide.QuickOpenTreasureOnClick");
        // Quick open leaves the chest in RemianingTimeBuy; collecting moves it to Get, and a
        // player with no keys ends at 0 because the guide adds exactly the cost before spending
        // it.
        MainTreasureItemData chest = Data.GetMainTreasureItemDatas()[0];
        Assert.Equal(MainTreasureState.RemianingTimeBuy, chest.state);
        Assert.True(Active("GetTreasureObj"));
        phone.Do("call UIGuide.GetTreasureOnClick", "wait 0.2");
        Assert.Equal(MainTreasureState.Get, chest.state);
        Assert.Equal(0, Data.GetPropNum(PropType.Key));
        Assert.Equal(1, PlayerPrefs.GetInt("UIGuideNowOpenTreasureState"));
        // Back on the main panel, the guide goes on to the character.
        Assert.True(Active("CharacterDetailObj"));
    }

    [Theory]
    [InlineData(10, 10)]  // 36 added, 36 spent
    [InlineData(40, 4)]   // enough: none added
    public void GetTreasureAddsKeysOnlyBelowTheCost(int keys, int left)
    {
        // The cost is 36: with 10 keys the guide adds 36 and spends 36, leaving 10; with 40 it
        // adds none and 40 - 36 leaves 4.
        using var phone = new Phone(d => { d.AddPropNum(PropType.Key, keys); d.AddNormalTreasureCount(1); });
        // The chest is handed to the panel directly because the panel is not opened here.
        MainTreasureProbabilityPanel.Instance.data = Data.GetMainTreasureItemDatas()[0];
        phone.Do("call UIGuide.GetTreasureOnClick");
        Assert.Equal(left, Data.GetPropNum(PropType.Key));
        Assert.Equal(MainTreasureState.Get, Data.GetMainTreasureItemDatas()[0].state);
    }

    [Fact]
    public void OpenTreasureOpensNothingOnceBothFlagsAreSet()
    {
        // PastGuide sets both treasure flags, so the click does not move to the chest panel.
        using var phone = new Phone(d => { Phone.PastGuide(d); d.AddNormalTreasureCount(1); });
        phone.Do("call UIGuide.OpenTreasureOnClick");
        Assert.NotEqual(PanelType.MainTreasureProbabilityPanel, UIManager.Instance.CurrentPanelType);
    }

    [Fact]
    public void SecondOpenCollectsAnOpenedChestAndGoesOnToTheBuilding()
    {
        using var phone = new Phone(d =>
        {
            Flags("FirstStartGame", "SecondStartGame", "ThirdStartGame", "BuildUpgrade", "EnterTreasure", "OpenTreasure",
                "NowOpenTreasure", "CharacterUpgrade", "SecondEnterTreasure")(d);
            d.AddNormalTreasureCount(1);
            // The chest is already collectable and saved before start, so the guide begins at
            // SecondOpenTreasure.
            d.GetMainTreasureItemDatas()[0].state = MainTreasureState.Get;
            d.SaveData();
        });
        Assert.Equal(GuideStep.SecondOpenTreasure, Guide.curGuideStep);
        int energy = Data.GetPropNum(PropType.Energy);
        // Opening the ready chest adds 50 energy, sets its flag and moves on to the second build
        // step.
        phone.Do("call UIGuide.OpenTreasureOnClick", "wait 0.2");
        Assert.Equal(energy + 50, Data.GetPropNum(PropType.Energy));
        Assert.True(Data.GetUIGuideSecondOpenTreasureState());
        Assert.Equal(GuideStep.SecondEnterBuildUpgrade, Guide.curGuideStep);
    }

    [Fact]
    public void CharacterStepsUpgradeTheFirstProperty()
    {
        using var phone = new Phone(d =>
        {
            Flags("FirstStartGame", "SecondStartGame", "BuildUpgrade", "EnterTreasure", "OpenTreasure", "NowOpenTreasure")(d);
            // 5000 of every prop makes the property upgrade affordable.
            foreach (PropType t in Enum.GetValues(typeof(PropType))) d.AddPropNum(t, 5000);
        });
        Assert.True(Active("CharacterDetailObj"));
        // Escape leaves the character step on the main panel, where CharacterDetailOnClick still
        // continues it.
        phone.Do("key Escape");
        Assert.Equal(PanelType.MaininterfacePanel, UIManager.Instance.CurrentPanelType);
        phone.Do("call UIGuide.CharacterDetailOnClick");
        Assert.Equal(PanelType.CharacterDetailPanel, UIManager.Instance.CurrentPanelType);
        Assert.True(Active("PropUpgradeObj"));
        phone.Do("call UIGuide.PropUpgradeOnClick");
        // The first property of the selected model reaches level 1, the flag is saved, and the
        // guide returns to the main panel at ThirdStartGame.
        Assert.Equal(1, Data.GetCharacterPropLevel(Data.GetSelectedModel(), 0));
        Assert.Equal(1, PlayerPrefs.GetInt("UIGuideCharacterUpgradeState"));
        Assert.Equal(PanelType.MaininterfacePanel, UIManager.Instance.CurrentPanelType);
        Assert.Equal(GuideStep.ThirdStartGame, Guide.curGuideStep);
    }

    [Fact]
    public void RankingStepOpensTheRankButtonAndArrows()
    {
        // With only the ranking flag cleared the rank button is hidden, and hiding then showing
        // the top and bottom brings up the ranking step.
        using var phone = new Phone(d => { Phone.PastGuide(d); d.SetUIGuideRankingState(false); });
        Assert.False(Active("goRankBtn"));
        phone.Do("call MaininterfacePanel.HideTopAndBottom", "wait 1", "call MaininterfacePanel.ShowTopAndBottom", "wait 1");
        Assert.True(Active("RankObj"));
        phone.Do("call UIGuide.RankingOnClick");
        Assert.False(Active("RankObj"));
        Assert.Equal(1, PlayerPrefs.GetInt("UIGuideRankingState"));
        // Once the step is done, showing the main panel again reveals the rank and right buttons.
        phone.Do("call UIManager.ShowPanel MaininterfacePanel");
        Assert.True(Active("goRankBtn"));
        Assert.True(Active("goRightBtn"));
    }

    [Fact]
    public void EquipmentChainEndsOnTheWings()
    {
        using var phone = new Phone(d =>
        {
            Phone.PastGuide(d);
            // Clearing the equipment flag with 50 keys in hand starts the equipment chain at the
            // main panel's button.
            d.SetGuideEquipmentState(false);
            d.AddPropNum(PropType.Key, 50);
        });
        Assert.True(Active("equipmentBtn"));
        phone.Do("call UIGuide.ClickEquipmentBtnClick");
        Assert.Equal(PanelType.EquipmentPanel, UIManager.Instance.CurrentPanelType);
        // The guide's plane highlight holds an EquipmentPanelItem for item id 1.
        EquipmentPanelItem item = Phone.Find("equipPlane").GetComponentInChildren<EquipmentPanelItem>();
        Assert.True(Active("equipPlane"));
        Assert.Equal(1, item.id);
        phone.Do("call UIGuide.ClickPlaneBtn");
        Assert.True(Active("wingBtn"));
        Assert.True(Active("Plane1"));
        // The wing switch ends the chain: the flag is set, the wing list replaces the plane list
        // and the guide hides.
        phone.Do("call UIGuide.ClickWingSwitch");
        Assert.True(Data.GetGuideEquipmentState());
        Assert.True(Active("Wing1"));
        Assert.False(Active("Plane1"));
        Assert.False(Active("UIGuide"));
    }

    [Fact]
    public void ShowAndHideReportToListenersAndAnalytics()
    {
        using var phone = new Phone();
        var shown = new List<bool>();
        // Collects each value GuideShowEvent passes, in order.
        Guide.GuideShowEvent += shown.Add;
        // FirstEnterStartGame is step 1: the up swipe at 2 is the first jump, the right swipe at 5 the first move.
        string s = phone.Do("call UIGuide.Show GameUpOperation", "call UIGuide.Hide GameUpOperation", "call UIGuide.Show GameUpOperation",
            "call UIGuide.Show GameDownOperation", "call UIGuide.Show GameRightOperation", "call UIGuide.Show GameRightOperation");
        // Each Show reports true and each Hide false, including the repeated Show calls.
        Assert.Equal(new[] { true, false, true, true, true, true }, shown);
        Assert.Contains("step=第二次向上跳跃教程)", s);
        Assert.Contains("step=空中向右教程)", s);
        // The first up step's name is logged before the second jump's name, and the first right
        // move's name before the air move's, and once the air move is logged the repeated right
        // Show does not log the first move's name again.
        Assert.True(s.IndexOf("step=向上跳跃教程)") < s.IndexOf("step=第二次向上跳跃教程)"));
        Assert.True(s.IndexOf("step=向右移动教程)") < s.IndexOf("step=空中向右教程)"));
        Assert.DoesNotContain("step=向右移动教程)", s.Substring(s.IndexOf("step=空中向右教程)")));
    }
}
