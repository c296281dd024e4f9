/*
 * Info panel that sends the SettingStart and SettingEnd ad points on show and hide, returns to the
 * main interface on back or close, opens two web pages, and toggles a check mark together with the
 * start-game button.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoPanel : PanelBase
{
    public GameObject check;
    public GameObject startGameButton;

    /// <summary>
    /// CheckOnClick flips this and sets the check mark and start button to match, so both are
    /// always shown or hidden together after a click.
    /// </summary>
    public bool isCheck = true;
    public override void InitPanel()
    {
        base.InitPanel();
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        ADInterface.Instance.SendPointType(ADPointType.SettingStart);
    }

    public override void HidePanel()
    {
        base.HidePanel();
        ADInterface.Instance.SendPointType(ADPointType.SettingEnd);
    }

    //----------------------------------Button----------------------------
    public override void Back()
    {
        // Same result as CloseOnClick, except base.Back runs first.
        base.Back();
        AudioManager.Instance.PlaySound(SoundName.CloseBtClick);
        UIManager.Instance.HidePanel(PanelType.InfoPanel);
        UIManager.Instance.ShowPanel(PanelType.MaininterfacePanel);
    }

    public void CloseOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.CloseBtClick);
        UIManager.Instance.HidePanel(PanelType.InfoPanel);
        UIManager.Instance.ShowPanel(PanelType.MaininterfacePanel);
    }
    public void AgreementOnClick()
    {
        Debug.Log("AgreementOnClick");
        Application.OpenURL("http://www.publisher.example/yhxy/ ");
    }
    public void GuideOnClick()
    {
        Debug.Log("GuideOnClick");
        Application.OpenURL("http://www.publisher.example/yszc/ ");
    }
    public void CheckOnClick()
    {
        isCheck = !isCheck;
        check.SetActive(isCheck);
        startGameButton.SetActive(isCheck);
    }

}
