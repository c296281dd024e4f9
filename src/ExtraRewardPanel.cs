/*
 * Shows up to two rewards for an id, gives them to the player, then moves the UI guide on.
 * ShowPanel(id) loads the icon, count and type arrays from ExtraRewardData, fills the slots and
 * opens the panel. GetOnclick adds each reward using those stored arrays, so it needs ShowPanel to
 * have run first. ClosePanel hides the panel and picks the next guide step.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExtraRewardPanel : PanelBase {

    public static ExtraRewardPanel Instance;

    public Image[] iconArr;
    public Text[] countArr;

    private string[] iconStrArr;
    private int[] countIntArr;
    private PropType[] propTypeArr;

    public GameObject closeBtn;

    public override void InitPanel()
    {
        base.InitPanel();
        Instance = this;
    }

    public void ShowPanel(int id)
    {
        // The close button is hidden each time the panel is shown.
        closeBtn.SetActive(false);
        iconStrArr = ExtraRewardData.Instance.getRewardIconArr(id);
        countIntArr = ExtraRewardData.Instance.getRewardCountsArr(id);
        propTypeArr = ExtraRewardData.Instance.getRewardTypeArr(id);

        // Slot 1 is switched back on at each show, because an earlier one-reward show may have
        // hidden it. With one reward, only slot 0 is filled and slot 1 is hidden again.
        iconArr[1].gameObject.SetActive(true);
        countArr[1].gameObject.SetActive(true);

        for(int i=0; i<iconStrArr.Length; i++)
        {
            iconArr[i].sprite = SpriteManager.Instance.GetSpriteByName(iconStrArr[i]);
            countArr[i].text = "+" + countIntArr[i].ToString();
            if (iconStrArr.Length == 1)
            {
                iconArr[1].gameObject.SetActive(false);
                countArr[1].gameObject.SetActive(false);
            }
        }

        UIManager.Instance.ShowPanel(PanelType.ExtraRewardPanel);
    }

    public void GetOnclick()
    {
        for (int i = 0; i < iconStrArr.Length; i++)
        {
            PlayerData.Instance.AddPropNum(propTypeArr[i], countIntArr[i]);
        }

        UIGuide.Instance.fingerAnimation.Show();

        ClosePanel();
    }

    public void ClosePanel()
    {
        AudioManager.Instance.PlaySound(SoundName.CloseBtClick);
        UIManager.Instance.HidePanel(PanelType.ExtraRewardPanel);

        // Guide steps are checked in order: build upgrade, treasure, then second treasure. The
        // first unfinished step is shown, and BottomParts is shown only when all are done.
        if (!PlayerData.Instance.GetUIGuideBuildUpgradeState())
        {
            UIGuide.Instance.Show(GuideStep.EnterBuildUpgrade);
            return;
        }
        else if (!PlayerData.Instance.GetUIGuideEnterTreasureState())
        {
            UIGuide.Instance.Show(GuideStep.EnterTreasure);
        }
        else if (!PlayerData.Instance.GetUIGuideSecondEnterTreasureState())
        {
            UIGuide.Instance.Show(GuideStep.SecondEnterTreasure);
        }
        else
        {
            BottomParts.Instance.ShowPanel();
        }
    }
}
