using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void NewPlayerSeesTheFirstGuideStep()
    {
        using var phone = new Phone();
        Assert.Equal(GuideStep.FirstEnterStartGame, SingletonMonoBehaviour<UIGuide>.Instance.curGuideStep);
        Assert.True(Phone.Find("StartGameObj").activeInHierarchy);
        Assert.Equal(PanelType.MaininterfacePanel, UIManager.Instance.CurrentPanelType);
    }

    [Fact]
    public void PlayerPastTheGuideSeesTheMainPanelWithBestScore()
    {
        using var phone = new Phone(d => { Phone.PastGuide(d); d.SetScoreHistoryRecord(1234); });
        string show = phone.Do("show");
        Assert.Contains("panel: MaininterfacePanel", show);
        Assert.Contains("\"最高分 1234\"", show);
        Assert.Contains("\"X1\"", show);
        Assert.False(Phone.Find("StartGameObj").activeInHierarchy);
    }

    [Fact]
    public void InfoPanelComesFirstWhenTheBuildSettingSays()
    {
        BuildSetting.Instance.showInfoPanel = true;
        try
        {
            using var phone = new Phone(Phone.PastGuide);
            Assert.Equal(PanelType.InfoPanel, UIManager.Instance.CurrentPanelType);
            Assert.False(MaininterfacePanel.Instance.gameObject.activeSelf);
        }
        finally
        {
            BuildSetting.Instance.showInfoPanel = false;
        }
    }

    [Fact]
    public void BackKeyRunsTheCurrentPanelsBackOnlyWhileAllowed()
    {
        using var phone = new Phone(Phone.PastGuide);
        GameObject info = Phone.Find("InfoPanel");
        phone.Do("call UIManager.ShowPanel InfoPanel", "call UIManager.isCanBack false", "key Escape");
        Assert.True(info.activeSelf);
        phone.Do("call UIManager.isCanBack true", "key Escape");
        Assert.False(info.activeSelf);
        Assert.True(MaininterfacePanel.Instance.gameObject.activeSelf);
    }

    [Fact]
    public void PanelsNotInThisCodeAreOnlyLogged()
    {
        using var phone = new Phone(Phone.PastGuide);
        PanelType current = UIManager.Instance.CurrentPanelType;
        Assert.Contains("SettingPanel is not part of this code", phone.Do("call UIManager.ShowPanel SettingPanel"));
        Assert.Equal(current, UIManager.Instance.CurrentPanelType);
    }
}
