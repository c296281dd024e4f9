// Hands each event to the Java side the way ADInterface does.
using System;
using System.Text;
using UnityEngine;

/// <summary>
/// 数据统计事件
/// </summary>
public class CollectInfoEvent
{
    public enum EventType
    {
        Guide,
        UI_Main,
        Level_End,
        Level_Check,
        Reborn,
        Double_Up,
        AD_Double_Up,
        AD_LastFly,
        AD_Reward,
        AD_RedPacket,
        AD_UnlockBase,
        Gift_LimitedTimeGift,
        Gift_ChangXiangGift,
        upgrade_chibang,
        upgrade_liaoji,
        //自动弹出礼包 (AutoGiftCheck)
        Gift_AutoPop,
    }

    /// <summary>
    /// 普通事件，keyValues 为 key1, value1, key2, value2 ...
    /// </summary>
    public static void SendEvent(EventType type, params string[] keyValues)
    {
        CallJava("CollectInfoEvent", type.ToString(), keyValues);
    }

    /// <summary>
    /// 广告事件，事件名为 "类型_广告事件"，如 AD_LastFly_Show
    /// </summary>
    public static void SendAdEvent(EventType type, AdEventType adEventType, params string[] keyValues)
    {
        CallJava("CollectInfoEvent", type + "_" + adEventType, keyValues);
    }

    /// <summary>
    /// 礼包事件，事件名为 "类型_礼包事件"，如 Gift_ChangXiangGift_Activate
    /// </summary>
    public static void SendGiftEvent(EventType type, GiftEventType giftEventType, params string[] keyValues)
    {
        CallJava("CollectInfoEvent", type + "_" + giftEventType, keyValues);
    }

    /// <summary>
    /// Calls the Java method with the event name and the pairs as one string "k1=v1;k2=v2"
    /// (a key without a value is left out).
    /// </summary>
    internal static void CallJava(string method, string eventName, string[] keyValues)
    {
        StringBuilder pairs = new StringBuilder();
        for (int i = 0; i + 1 < keyValues.Length; i += 2)
        {
            if (pairs.Length > 0)
            {
                pairs.Append(';');
            }
            pairs.Append(keyValues[i]).Append('=').Append(keyValues[i + 1]);
        }
        try
        {
            using AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            using AndroidJavaObject currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call(method, eventName, pairs.ToString());
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }
}
