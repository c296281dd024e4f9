namespace OutGameScript
{
    /// <summary>
    /// The red packet reward panel: shows the red packet's reward; getting it adds it to the player.
    /// </summary>
    public class RedPacketRewardPanel : RewardPanel
    {
        public static RedPacketRewardPanel Instance;

        public override void InitPanel()
        {
            Instance = this;
            base.InitPanel();
        }

        public void SetData(PropType type, int count)
        {
            ShowReward(type, count);
        }
    }
}
