/*
 * Shows the name and unlock icon of the stage whose index BuildingDetailPanel holds in
 * curSelectBuildingIndex. InitData must run after that index is set, or it shows another stage.
 * Closing or the back key hides this panel and then shows the main panel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace OutGameScript
{
    /// <summary>
    /// The stage-unlocked panel: shows the stage that was
    /// just unlocked, the one BuildingDetailPanel holds.
    /// </summary>
    public class UnlockBuildingPanel : PanelBase
    {
        public static UnlockBuildingPanel Instance;

        public Text buildingNameText;
        public Image buildingIcon;

        public override void InitPanel()
        {
            Instance = this;
            base.InitPanel();
        }

        public void InitData()
        {
            // Both BuildingData lookups use this one index, so the name and the icon always belong
            // to the same stage.
            int index = BuildingDetailPanel.Instance.curSelectBuildingIndex;
            buildingNameText.text = BuildingData.Instance.GetBuildingGroupName(index);
            buildingIcon.sprite = SpriteManager.Instance.GetSpriteByName(BuildingData.Instance.GetUnlockIcon(index));
            buildingIcon.SetNativeSize();
        }

        public void CloseOnClick()
        {
            AudioManager.Instance.PlaySound(SoundName.CloseBtClick);
            UIManager.Instance.HidePanel(PanelType.UnlockBuildingPanel);
            // The main panel is shown after the hide, so it goes on top of the shown list and
            // becomes the current panel.
            UIManager.Instance.ShowPanel(PanelType.MaininterfacePanel);
        }

        public override void Back()
        {
            base.Back();
            CloseOnClick();
        }
    }
}
