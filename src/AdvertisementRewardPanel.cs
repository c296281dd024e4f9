using UnityEngine;
using UnityEngine.UI;

namespace OutGameScript
{
    /// <summary>
    /// The ad reward panel: shows the reward of a watched
    /// video; getting it adds it to the player.
    /// </summary>
    public class AdvertisementRewardPanel : PanelBase
    {
        public static AdvertisementRewardPanel Instance;

        public Image rewardImage;
        public Text rewardText;

        private PropType rewardType;
        private int rewardCount;

        public override void InitPanel()
        {
            Instance = this;
            base.InitPanel();
        }

        /// <summary>
        /// isAd: the reward comes from a watched video (the only caller's case); it is shown the same way.
        /// </summary>
        public void SetData(PropType type, int count, bool isAd)
        {
            rewardType = type;
            rewardCount = count;
            rewardImage.sprite = SpriteManager.Instance.GetSpriteByName(SingletonBase<PropTypeData>.Instance.GetPropIconName((int)type));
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
            SingletonBase<PlayerData>.Instance.AddPropNum(rewardType, rewardCount);
            SingletonBase<PlayerData>.Instance.SaveData();
            UIManager.Instance.HidePanel(PanelType.AdvertisementRewardPanel);
        }
    }
}
