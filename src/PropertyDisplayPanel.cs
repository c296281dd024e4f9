using UnityEngine;
using UnityEngine.UI;

namespace UISample
{
    /// <summary>
    /// The property display bar: the player's keys, energy
    /// and crystals, shown with the main panel; the key count follows KeyChangeEvent while shown.
    /// </summary>
    public class PropertyDisplayPanel : PanelBase
    {
        public static PropertyDisplayPanel Instance;

        public Text keyText;
        public Text energyText;
        public Text crystalText;

        public override void InitPanel()
        {
            Instance = this;
            base.InitPanel();
        }

        public override void ShowPanel()
        {
            base.ShowPanel();
            PlayerData playerData = PlayerData.Instance;
            keyText.text = playerData.GetPropNum(PropType.Key).ToString();
            energyText.text = playerData.GetPropNum(PropType.Energy).ToString();
            crystalText.text = playerData.GetPropNum(PropType.Crystal).ToString();
            // The main panel shows this bar twice in a row (ShowPanel and ShowPanelCallBack), so the
            // handler is removed before it is added.
            playerData.KeyChangeEvent -= KeyChange;
            playerData.KeyChangeEvent += KeyChange;
        }

        public override void HidePanel()
        {
            base.HidePanel();
            PlayerData.Instance.KeyChangeEvent -= KeyChange;
        }

        private void KeyChange(int num)
        {
            keyText.text = num.ToString();
        }
    }
}
