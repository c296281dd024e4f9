using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the game through Phone commands and checks the panels, the saves and the Android-side
/// lines that come out.
/// </summary>
public class BridgeTests
{
    /// <summary>The page-start points, which send an ad by chance.</summary>
    private static readonly string[] PageStarts = { "BuildingStart", "TreasureStart", "DailyTaskStart", "PauseStart", "CharacterStart" };

    [Fact]
    public void ExchangeCodeRewardShowsBothRewardsAndGetOrBackGrantsAndSavesThem()
    {
        // Five keys to start. The panel gives 50 keys and 1000 energy, so one grant makes 55 keys
        // and 1000 energy.
        using var phone = new Phone(d => { Phone.PastGuide(d); d.AddPropNum(PropType.Key, 5); });
        string show = phone.Do("call UIManager.ShowPanel ExchangeCodeRewardPanel", "show");
        Assert.Contains("reward1Image [icon_key]", show);
        Assert.Contains("reward2Image [icon_energy]", show);
        Assert.Contains("reward1Text \"X50\"", show);
        Assert.Contains("reward2Text \"X1000\"", show);

        phone.Do("call ExchangeCodeRewardPanel.GetOnClick");
        PlayerData data = PlayerData.Instance;
        Assert.Equal(55, data.GetPropNum(PropType.Key));
        Assert.Equal(1000, data.GetPropNum(PropType.Energy));
        Assert.Contains("\"PropNumKey\": 55", phone.Saved());
        Assert.False(Phone.Find("ExchangeCodeRewardPanel").activeSelf);
        Assert.NotEqual(PanelType.ExchangeCodeRewardPanel, UIManager.Instance.CurrentPanelType);

        // The back key grants the rewards too.
        phone.Do("call UIManager.ShowPanel ExchangeCodeRewardPanel", "key Escape");
        // A second grant: 55 + 50 = 105 keys and 1000 + 1000 = 2000 energy.
        Assert.Equal(105, data.GetPropNum(PropType.Key));
        Assert.Contains("\"PropNumEnergy\": 2000", phone.Saved());
        Assert.False(Phone.Find("ExchangeCodeRewardPanel").activeSelf);
    }

    [Fact]
    public void InfoPanelComesFirstWhereTheBuildSetsItAndLeadsToTheMainPanel()
    {
        // BuildSetting.Instance is shared by every test here, so the finally resets showInfoPanel.
        // Left true, later tests would open on the InfoPanel.
        try
        {
            using var phone = new Phone(d => { Phone.PastGuide(d); BuildSetting.Instance.showInfoPanel = true; });
            Assert.Equal(PanelType.InfoPanel, UIManager.Instance.CurrentPanelType);
            Assert.False(Phone.Find("MaininterfacePanel").activeSelf);
            InfoPanel info = Phone.Get<InfoPanel>();

            // The check toggles: the first click clears it and hides the start button, and the
            // second brings both back.
            phone.Do("call InfoPanel.CheckOnClick");
            Assert.False(info.check.activeSelf);
            Assert.False(info.startGameButton.activeSelf);
            phone.Do("call InfoPanel.CheckOnClick");
            Assert.True(info.check.activeSelf);
            Assert.True(info.startGameButton.activeSelf);

            string links = phone.Do("call InfoPanel.AgreementOnClick", "call InfoPanel.GuideOnClick");
            Assert.Contains("OpenURL: http://www.publisher.example/yhxy/", links);
            Assert.Contains("OpenURL: http://www.publisher.example/yszc/", links);

            // The back key on the InfoPanel leads to the main panel, as its close button does.
            phone.Do("key Escape");
            Assert.False(info.gameObject.activeSelf);
            Assert.True(Phone.Find("MaininterfacePanel").activeSelf);

            phone.Do("call UIManager.ShowPanel InfoPanel", "call InfoPanel.CloseOnClick");
            Assert.False(info.gameObject.activeSelf);
            Assert.True(Phone.Find("MaininterfacePanel").activeSelf);
        }
        finally
        {
            BuildSetting.Instance.showInfoPanel = false;
        }
    }

    [Fact]
    public void EachAdPointGoesOutAsTheAdTypeOfItsSwitchOrNotAtAll()
    {
        using var phone = new Phone(Phone.PastGuide);
        // Read takes the output gathered so far, so the checks below see only what each send
        // writes.
        phone.Read();
        var expected = new Dictionary<string, string>
        {
            ["MainStart"] = "CPAD", ["LevelStart"] = "BannerStart", ["LevelEnd"] = "BannerEnd",
            ["GetSignReward"] = "SceneVideoAD", ["CheckPoint"] = "SceneVideoAD", ["PassGiftStart"] = "SceneVideoAD",
            ["RewardBoxStart"] = "RewardVideoAD", ["ThirtySecondsVideo"] = "RewardVideoAD", ["Goldenmoney"] = "RewardVideoAD",
        };
        // These points go out in pairs: the Start point as NativeStartAD and the End point as
        // NativeEndAD.
        foreach (string s in new[] { "Gift", "ContinueFly", "AdSkill", "LastFly", "SignDoubleReward", "AdvertisementReward", "Resurrect" })
        {
            expected[s + "Start"] = "NativeStartAD";
            expected[s + "End"] = "NativeEndAD";
        }
        // Page starts send at random and are tested apart. Every other point must send exactly its
        // expected event or none.
        foreach (string point in Enum.GetNames(typeof(ADPointType)).Except(PageStarts))
        {
            string output = phone.Do("call ADInterface.SendPointType " + point);
            if (expected.TryGetValue(point, out string type))
            {
                Assert.Equal(new[] { "Android: ADEvent(" + type + ", " + point + ")" }, AdEvents(output));
            }
            else
            {
                Assert.Empty(AdEvents(output));
            }
        }
    }

    private static string[] AdEvents(string output)
    {
        // Only ADEvent lines count; other log lines from the same call are skipped.
        return output.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("Android: ADEvent(")).ToArray();
    }

    [Fact]
    public void PageStartsSendNothingHalfTheTimeElseCpadOrSceneVideo()
    {
        using var phone = new Phone(Phone.PastGuide);
        phone.Read();
        var seen = new HashSet<string>();
        foreach (string point in PageStarts)
        {
            for (int i = 0; i < 60; i++)
            {
                string[] events = AdEvents(phone.Do("call ADInterface.SendPointType " + point));
                Assert.True(events.Length <= 1);
                // Cutting ", point)" leaves only the ad type, so the outcomes from all five points
                // can be pooled.
                string outcome = events.Length == 0 ? "nothing" : events[0].Replace(", " + point + ")", "");
                Assert.Contains(outcome, new[] { "nothing", "Android: ADEvent(CPAD", "Android: ADEvent(SceneVideoAD" });
                seen.Add(outcome);
            }
        }
        // 300 sends: each outcome missing by chance is below 1e-37.
        Assert.Equal(3, seen.Count);
    }

    [Fact]
    public void AdInterfaceTakesTheJavaSidesMessagesAndOpensAdsByReachability()
    {
        using var phone = new Phone(Phone.PastGuide);
        Assert.Contains("= True", phone.Do("call ADInterface.SetIsAdInit True", "call ADInterface.IsAdInit"));
        // Only "True" sets the flag; the lowercase "true" reads as false.
        Assert.Contains("= False", phone.Do("call ADInterface.SetIsAdInit true", "call ADInterface.IsAdInit"));
        Assert.Contains("= False", phone.Do("call ADInterface.SetIsAdOpen Close", "call ADInterface.IsAdOpen"));
        Assert.Contains("= True", phone.Do("call ADInterface.SetIsAdOpen Open", "call ADInterface.IsAdOpen"));

        // A new instance, started without network, opens no ads; a send reads reachability again.
        Application.internetReachability = NetworkReachability.NotReachable;
        // Destroy runs at the end of the frame, so the wait lets it finish before Instance builds
        // a new ADInterface while there is no network.
        UnityEngine.Object.Destroy(ADInterface.Instance.gameObject);
        phone.Do("wait 0.1");
        ADInterface ad = ADInterface.Instance;
        Assert.Equal("ADInterface", ad.gameObject.name);
        Assert.False(ad.IsAdOpen);
        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        phone.Do("call ADInterface.SendPointType MainEnd");
        Assert.True(ad.IsAdOpen);

        Assert.Contains("Android: Toast(没有网络)", phone.Do("call ADInterface.ShowToast 提示 没有网络"));
    }

    [Fact]
    public void FailedVideoReachesTheCallbackOnceUncountedAndSwitchesFollowTheTable()
    {
        using var phone = new Phone(Phone.PastGuide);
        var results = new List<bool>();
        AdvertisementControl.Instance.ShowAdvertisement(AdvertisementData.SwitchType.adLastFly, results.Add);
        // A failed video, then a finished one. The callback sees only the failure, and the failure
        // is not counted.
        phone.Do("call AdvertisementControl.VideoFinish False", "call AdvertisementControl.VideoFinish True");
        Assert.Equal(new[] { false }, results);
        Assert.Equal(0, AdvertisementData.Instance.GetAdvertiseTimes(AdvertisementData.SwitchType.adLastFly));

        Assert.Contains("= True", phone.Do("call AdvertisementControl.GetSwitch getKey"));
        Assert.Contains("= False", phone.Do("call AdvertisementData.SetSwitch getKey false", "call AdvertisementControl.GetSwitch getKey"));
    }

    [Fact]
    public void EventNamesJoinTheirKindAndPairsDropAKeyWithoutValue()
    {
        using var phone = new Phone(Phone.PastGuide);
        phone.Read();
        // "alone" has no value, so it is dropped. The kept pairs join as key=value with ';'.
        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Guide, "type", "A", "step", "B", "alone");
        CollectInfoEvent.SendAdEvent(CollectInfoEvent.EventType.AD_LastFly, AdEventType.Show, "state", "Show");
        // No pairs gives an empty field after the comma. The ad and gift kinds join their type
        // with '_'.
        CollectInfoEvent.SendGiftEvent(CollectInfoEvent.EventType.Gift_ChangXiangGift, GiftEventType.Activate);
        GameInfoEvent.SendGameEvent(GameEventType.GuideFinish, "a", "1", "b", "2");
        string[] lines = phone.Read().Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
        Assert.Equal(new[]
        {
            "Android: CollectInfoEvent(Guide, type=A;step=B)",
            "Android: CollectInfoEvent(AD_LastFly_Show, state=Show)",
            "Android: CollectInfoEvent(Gift_ChangXiangGift_Activate, )",
            "Android: GameInfoEvent(GuideFinish, a=1;b=2)",
        }, lines);
    }

    [Fact]
    public void IconAndTaskTipRunTheirCallbackOnceAtTheEndThenGo()
    {
        using var phone = new Phone(Phone.PastGuide);
        int runs = 0;
        // The icon adds 1 and the tip adds 10, so 11 means each callback ran once.
        Phone.Get<IconItemShowManager>().ShowItem("icon_key", 1, () => runs++);
        // Task id 2 is what makes the tip show icon_task_energy.
        TaskManager.Instance.CurrentTaskId = 2;
        GameObject go = new GameObject("TaskCompleteTipItem");
        go.transform.SetParent(UIManager.Instance.transform, false);
        TaskCompleteTipItem tip = go.AddComponent<TaskCompleteTipItem>();
        tip.icon = new GameObject("icon").AddComponent<Image>();
        tip.ps = new GameObject("ps").AddComponent<ParticleSystem>();
        tip.PlayAnimEffect(() => runs += 10);
        Assert.Equal("icon_task_energy", tip.icon.sprite.name);

        // At 1.8 s neither callback has run. At 3.1 s both have, the tip is destroyed and no icon
        // clone is left.
        phone.Do("wait 1.8");
        Assert.Equal(0, runs);
        Assert.True(tip != null);
        phone.Do("wait 0.3", "wait 1");
        Assert.Equal(11, runs);
        Assert.True(tip == null);
        Assert.DoesNotContain("(Clone)", phone.Do("show"));
    }

    [Fact]
    public void BuildSettingHoldsTheShippedConfig()
    {
        using var phone = new Phone();
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", "Config", "BuildSetting.json");
        using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file));
        foreach (JsonProperty p in doc.RootElement.EnumerateObject())
        {
            // Every key in the JSON must name a bool field of BuildSetting holding the same value;
            // a key without a field fails the test.
            Assert.Equal(p.Value.GetBoolean(), (bool)typeof(BuildSetting).GetField(p.Name).GetValue(BuildSetting.Instance));
        }
    }

    [Fact]
    public void ItemStateHidesAndShowsItsUnSelectMask()
    {
        using var phone = new Phone(Phone.PastGuide);
        GameObject item = new GameObject("Item");
        // The child named UnSelect is the mask that SetMask shows and hides.
        GameObject mask = new GameObject("UnSelect");
        mask.transform.SetParent(item.transform, false);
        ItemState state = item.AddComponent<ItemState>();
        state.SetMask(false);
        Assert.False(mask.activeSelf);
        state.SetMask(true);
        Assert.True(mask.activeSelf);
    }
}
