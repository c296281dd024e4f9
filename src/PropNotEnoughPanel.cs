/*
 * Tells the player which prop ran short and offers the shop. InitData fills the tip and icon and
 * should run before the panel is shown. Getting hides this panel and opens ShopPanel, while
 * closing or the back key only hides it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The prop-not-enough panel: tells which prop is short
/// and leads to the shop.
/// </summary>
public class PropNotEnoughPanel : PanelBase
{
    public static PropNotEnoughPanel Instance;

    public Text tipText;
    public Image propIcon;

    public override void InitPanel()
    {
        Instance = this;
        base.InitPanel();
    }

    public void InitData(PropType propType)
    {
        tipText.text = propType + "不足";
        // The icon name is read from PropTypeData row (int)propType - 1, so the enum value must be
        // a table id starting at 1.
        propIcon.sprite = SpriteManager.Instance.GetSpriteByName(PropTypeData.Instance.GetPropIconName((int)propType));
        propIcon.SetNativeSize();
    }

    /// <summary>
    /// 获取按钮: opens the shop.
    /// </summary>
    public void GetOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.ButtonClick);
        UIManager.Instance.HidePanel(PanelType.PropNotEnoughPanel);
        // The shop is shown after the hide, so it ends up on top and current.
        UIManager.Instance.ShowPanel(PanelType.ShopPanel);
    }

    public void CloseOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.CloseBtClick);
        UIManager.Instance.HidePanel(PanelType.PropNotEnoughPanel);
    }

    public override void Back()
    {
        base.Back();
        CloseOnClick();
    }
}
