namespace OutGameScript
{
    /// <summary>
    /// The ad reward panel: shows the reward of a watched video; getting it adds it to the player.
    /// </summary>
    public class AdvertisementRewardPanel : RewardPanel
    {
        public static AdvertisementRewardPanel Instance;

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
            ShowReward(type, count);
        }
    }
}
