// Which gift bags pop up by themselves on the main and game-end panels. Purchases are not here: a
// popped bag only shows its offer in ShopSecondSurePanel.
using System.Collections.Generic;

/// <summary>
/// 自动弹出礼包检查
/// </summary>
public class AutoGiftCheck : SingletonBase<AutoGiftCheck>
{
    // Flags kept in memory: a bag whose flag is set is not offered again this session.
    private bool aBagFlag;
    private bool bBagFlag;
    private bool cBagFlag;

    /// <summary>
    /// 需要弹出的礼包：每项 {支付码: ShopSecondSurePanel}，没有时返回 null
    /// </summary>
    public List<Dictionary<int, PanelType>> CheckPopGift()
    {
        // Rule: no offers while the new-player guide runs; otherwise each of the A/B/C bags is
        // queued once per session (queuing sets its flag, so a panel that flags only its own bag
        // does not get the others again on every focus).
        if (SingletonBase<PlayerData>.Instance.GetIsNewPlayer())
        {
            return null;
        }
        List<Dictionary<int, PanelType>> list = new List<Dictionary<int, PanelType>>();
        if (!aBagFlag)
        {
            list.Add(new Dictionary<int, PanelType> { { SingletonBase<PlayerData>.Instance.GetATypeBagPayCode(), PanelType.ShopSecondSurePanel } });
            SetABCBagFlag(GiftType.ABag);
        }
        if (!bBagFlag)
        {
            list.Add(new Dictionary<int, PanelType> { { SingletonBase<PlayerData>.Instance.GetBTypeBagPayCode(), PanelType.ShopSecondSurePanel } });
            SetABCBagFlag(GiftType.BBag);
        }
        if (!cBagFlag)
        {
            list.Add(new Dictionary<int, PanelType> { { SingletonBase<PlayerData>.Instance.GetCTypeBagPayCode(), PanelType.ShopSecondSurePanel } });
            SetABCBagFlag(GiftType.CBag);
        }
        return list.Count > 0 ? list : null;
    }

    /// <summary>
    /// 标记礼包已弹出
    /// </summary>
    public void SetABCBagFlag(GiftType type)
    {
        switch (type)
        {
            case GiftType.ABag:
                aBagFlag = true;
                break;
            case GiftType.BBag:
                bBagFlag = true;
                break;
            case GiftType.CBag:
                cBagFlag = true;
                break;
        }
    }

    /// <summary>
    /// 统计弹出的礼包（或面板）
    /// </summary>
    public void CollectInfoEventFun(int itemId)
    {
        CollectInfoEvent.SendGiftEvent(CollectInfoEvent.EventType.Gift_AutoPop, GiftEventType.Show, "PayCode", itemId.ToString());
    }
}
