// Which gift bags pop up by themselves on the main and game-end panels. Purchases are not here: a
// popped bag only shows its offer in ShopSecondSurePanel.
using System.Collections.Generic;

/// <summary>
/// 自动弹出礼包检查
/// </summary>
public class AutoGiftCheck : SingletonBase<AutoGiftCheck>
{
    // Bags kept in memory: a bag in here is not offered again this session.
    private readonly HashSet<GiftType> poppedBags = new HashSet<GiftType>();

    /// <summary>
    /// 需要弹出的礼包：每项 {支付码: ShopSecondSurePanel}，没有时返回 null
    /// </summary>
    public List<Dictionary<int, PanelType>> CheckPopGift()
    {
        // Rule: no offers while the new-player guide runs; otherwise each of the A/B/C bags is
        // queued once per session (queuing sets its flag, so a panel that flags only its own bag
        // does not get the others again on every focus).
        PlayerData playerData = PlayerData.Instance;
        if (playerData.GetIsNewPlayer())
        {
            return null;
        }
        (GiftType type, int payCode)[] bags =
        {
            (GiftType.ABag, playerData.GetATypeBagPayCode()),
            (GiftType.BBag, playerData.GetBTypeBagPayCode()),
            (GiftType.CBag, playerData.GetCTypeBagPayCode()),
        };
        List<Dictionary<int, PanelType>> list = new List<Dictionary<int, PanelType>>();
        foreach ((GiftType type, int payCode) in bags)
        {
            if (poppedBags.Add(type))
            {
                list.Add(new Dictionary<int, PanelType> { { payCode, PanelType.ShopSecondSurePanel } });
            }
        }
        return list.Count > 0 ? list : null;
    }

    /// <summary>
    /// 标记礼包已弹出
    /// </summary>
    public void SetABCBagFlag(GiftType type)
    {
        poppedBags.Add(type);
    }

    /// <summary>
    /// 统计弹出的礼包（或面板）
    /// </summary>
    public void CollectInfoEventFun(int payCode)
    {
        CollectInfoEvent.SendGiftEvent(CollectInfoEvent.EventType.Gift_AutoPop, GiftEventType.Show, "PayCode", payCode.ToString());
    }
}
