/*
 * Drives a Phone harness past the guide with text commands that call UIManager members or press
 * keys, then checks panel state afterwards.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void BackKeyRunsTheCurrentPanelsBackOnlyWhileAllowed()
    {
        using var phone = new Phone(Phone.PastGuide);
        GameObject info = Phone.Find("InfoPanel");
        // With isCanBack false, Escape must leave InfoPanel showing.
        phone.Do("call UIManager.ShowPanel InfoPanel", "call UIManager.isCanBack false", "key Escape");
        Assert.True(info.activeSelf);
        phone.Do("call UIManager.isCanBack true", "key Escape");
        Assert.False(info.activeSelf);
        // Once allowed, Escape hides InfoPanel and shows the main interface panel.
        Assert.True(MaininterfacePanel.Instance.gameObject.activeSelf);
    }

    [Fact]
    public void PanelsNotInThisCodeAreOnlyLogged()
    {
        using var phone = new Phone(Phone.PastGuide);
        PanelType current = UIManager.Instance.CurrentPanelType;
        // Do returns the logged text, and the current panel type must not change.
        Assert.Contains("SettingPanel is not part of this code", phone.Do("call UIManager.ShowPanel SettingPanel"));
        Assert.Equal(current, UIManager.Instance.CurrentPanelType);
    }
}
