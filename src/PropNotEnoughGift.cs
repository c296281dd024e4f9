// When a prop runs short and the key ad is off, it shows the offer that sells it. Nothing is
// granted here.
using System;

/// <summary>
/// 道具不足礼包
/// </summary>
public class PropNotEnoughGift : SingletonBase<PropNotEnoughGift>
{
    public void ShowGift(PayType payType)
    {
        ShowGift(payType, null);
    }

    /// <summary>
    /// 弹出礼包购买确认界面；callback (may be null) runs once the offer is shown.
    /// </summary>
    public void ShowGift(PayType payType, Action callback)
    {
        ShopSecondSurePanel.Instance.InitData((int)payType);
        UIManager.Instance.ShowPanel(PanelType.ShopSecondSurePanel);
        if (callback != null)
        {
            callback();
        }
    }
}
