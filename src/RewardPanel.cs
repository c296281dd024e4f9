using System;
using UnityEngine;
using UnityEngine.UI;

namespace OutGameScript
{
    /// <summary>
    /// A panel that shows one reward (icon and count); getting it adds it to the player.
    /// </summary>
    public abstract class RewardPanel : PanelBase
    {
        public Image rewardImage;
        public Text rewardText;

        private PropType rewardType;
        private int rewardCount;

        protected void ShowReward(PropType type, int count)
        {
            rewardType = type;
            rewardCount = count;
            rewardImage.sprite = SpriteManager.Instance.GetSpriteByName(PropTypeData.Instance.GetPropIconName((int)type));
            rewardImage.SetNativeSize();
            rewardText.text = "X" + count;
        }

        /// <summary>
        /// Backing out also grants the reward, so closing never loses it.
        /// </summary>
        public override void Back()
        {
            base.Back();
            GetOnClick();
        }

        public void GetOnClick()
        {
            AudioManager.Instance.PlaySound(SoundName.ButtonClick);
            PlayerData.Instance.AddPropNum(rewardType, rewardCount);
            PlayerData.Instance.SaveData();
            UIManager.Instance.HidePanel(Enum.Parse<PanelType>(GetType().Name));
        }
    }
}
