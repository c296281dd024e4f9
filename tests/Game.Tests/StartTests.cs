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
}
