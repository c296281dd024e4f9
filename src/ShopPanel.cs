using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shop panel: lists the key and crystal offers.
/// No billing exists in this code: an offer only leads to ShopSecondSurePanel, which grants nothing.
/// </summary>
public class ShopPanel : PanelBase
{
    public static ShopPanel Instance;

    /// <summary>
    /// 是否从主界面打开 (then Back shows the main panel again).
    /// </summary>
    public bool isFromMaininterface;

    public Text keyCountText;
    public Text offersText;

    private readonly PayType[] offers =
    {
        PayType.EighteenKey, PayType.OneHundredTwentyFiveKey, PayType.ThreeHundredTwentyFiveKey,
        PayType.SevenHundredKey, PayType.EightyCrystal, PayType.OneHundredSixtyCrystal,
        PayType.TwoHundredFortyCrystal
    };

    public override void InitPanel()
    {
        Instance = this;
        base.InitPanel();
    }

    public override void ShowPanelCallBack()
    {
        base.ShowPanelCallBack();
        RefreshShopItem();
    }

    /// <summary>
    /// Redraws the offers (pay code and name) and the player's key count.
    /// </summary>
    public void RefreshShopItem()
    {
        keyCountText.text = PlayerData.Instance.GetPropNum(PropType.Key).ToString();
        string text = "";
        for (int i = 0; i < offers.Length; i++)
        {
            text += (i > 0 ? "\n" : "") + (int)offers[i] + " " + offers[i];
        }
        offersText.text = text;
    }

    /// <summary>
    /// 购买按钮: asks for confirmation in ShopSecondSurePanel.
    /// </summary>
    public void BuyOnClick(int payCode)
    {
        AudioManager.Instance.PlaySound(SoundName.ButtonClick);
        ShopSecondSurePanel.Instance.InitData(payCode);
        UIManager.Instance.ShowPanel(PanelType.ShopSecondSurePanel);
    }

    public override void Back()
    {
        base.Back();
        AudioManager.Instance.PlaySound(SoundName.CloseBtClick);
        UIManager.Instance.HidePanel(PanelType.ShopPanel);
        if (isFromMaininterface)
        {
            isFromMaininterface = false;
            UIManager.Instance.ShowPanel(PanelType.MaininterfacePanel);
        }
    }
}
