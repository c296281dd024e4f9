/*
 * Shows the two rewards from an exchange code and gives them to the player. InitPanel reads the
 * count and id for slots 1 and 2 from ExchangeCodeRewardData, then maps each id to a prop type and
 * an icon through PropTypeData. GetOnClick adds both amounts, saves, and hides the panel. Back
 * calls GetOnClick too, so leaving through back still grants the rewards.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 兑换码奖励界面
/// </summary>
public class ExchangeCodeRewardPanel : PanelBase
{
    public Image reward1Image;
    public Image reward2Image;
    public Text reward1Text;
    public Text reward2Text;

    private int reward1Count;
    private int reward2Count;

    private PropType reward1Type;
    private PropType reward2Type;

    public override void InitPanel()
    {
        base.InitPanel();

        reward1Count = ExchangeCodeRewardData.Instance.GetRewardCount(1);
        reward2Count = ExchangeCodeRewardData.Instance.GetRewardCount(2);

        // Counts are shown as "X" followed by the number, such as X5.
        reward1Text.text = "X" + reward1Count.ToString();
        reward2Text.text = "X" + reward2Count.ToString();

        int reward1Id = ExchangeCodeRewardData.Instance.GetRewardId(1);
        int reward2Id = ExchangeCodeRewardData.Instance.GetRewardId(2);

        reward1Type = PropTypeData.Instance.GetPropType(reward1Id);
        reward2Type = PropTypeData.Instance.GetPropType(reward2Id);

        reward1Image.sprite = SpriteManager.Instance.GetSpriteByName(PropTypeData.Instance.GetPropIconName(reward1Id));
        reward1Image.SetNativeSize();

        reward2Image.sprite = SpriteManager.Instance.GetSpriteByName(PropTypeData.Instance.GetPropIconName(reward2Id));
        reward2Image.SetNativeSize();

    }

    public override void Back()
    {
        base.Back();

        GetOnClick();
    }

    public void GetOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.ButtonClick);

        PlayerData.Instance.AddPropNum(reward1Type, reward1Count);
        PlayerData.Instance.AddPropNum(reward2Type, reward2Count);

        // Saving straight after both additions writes the two grants together.
        PlayerData.Instance.SaveData();

        UIManager.Instance.HidePanel(PanelType.ExchangeCodeRewardPanel);
    }
}
