using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The purchase confirmation panel: shows the offer of a
/// pay code. No billing exists in this code, so confirming grants nothing.
/// </summary>
public class ShopSecondSurePanel : PanelBase
{
    public static ShopSecondSurePanel Instance;

    public Text offerText;

    private int payCode;

    public override void InitPanel()
    {
        Instance = this;
        base.InitPanel();
    }

    public void InitData(int payCode)
    {
        this.payCode = payCode;
        offerText.text = ((PayType)payCode).ToString();
    }

    /// <summary>
    /// 确认购买: nothing is granted, the panel only closes.
    /// </summary>
    public void SureOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.ButtonClick);
        Debug.Log("ShopSecondSurePanel: billing is not part of this code, " + (PayType)payCode + " is not granted");
        UIManager.Instance.HidePanel(PanelType.ShopSecondSurePanel);
    }

    public void CloseOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.CloseBtClick);
        UIManager.Instance.HidePanel(PanelType.ShopSecondSurePanel);
    }

    public override void Back()
    {
        base.Back();
        CloseOnClick();
    }
}
