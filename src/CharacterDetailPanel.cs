using UnityEngine;

/// <summary>
/// The character detail panel: the selected character's
/// upgradable properties.
/// </summary>
public class CharacterDetailPanel : PanelBase
{
    public static CharacterDetailPanel Instance;

    public PropLevelItem[] propLevelItemArray;

    public override void InitPanel()
    {
        Instance = this;
        base.InitPanel();
        // Item i upgrades property i + 1 (the scene's items carry no id of their own).
        for (int i = 0; i < propLevelItemArray.Length; i++)
        {
            propLevelItemArray[i].upgradeId = i + 1;
        }
    }

    public override void ShowPanelCallBack()
    {
        base.ShowPanelCallBack();
        for (int i = 0; i < propLevelItemArray.Length; i++)
        {
            propLevelItemArray[i].Refresh();
        }
        // Coming from the guide's character step, its prop upgrade step is shown here, the only
        // place it can come from.
        if (UIGuide.Instance.curGuideStep == GuideStep.EnterCharacterUpgrade &&
            !PlayerData.Instance.GetUIGuideCharacterUpgradeState())
        {
            UIGuide.Instance.Show(GuideStep.PropUpgrade);
        }
    }

    public override void Back()
    {
        base.Back();
        AudioManager.Instance.PlaySound(SoundName.CloseBtClick);
        UIManager.Instance.HidePanel(PanelType.CharacterDetailPanel);
        UIManager.Instance.ShowPanel(PanelType.MaininterfacePanel);
    }
}
