/*
 * Decides which kind of ad to request for a given game event and forwards that choice to the
 * Android activity through Unity's Java bridge. The singleton keeps two flags. The init flag is
 * set from string results passed to SetIsAdInit. The open flag is refreshed from network
 * reachability in Init and on every SendPointType call. SendPointType maps the event to an ad
 * kind, lets some events through only by chance, then calls the activity's ADEvent method with
 * both enum names as strings, catching and logging any Java-side exception.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ADInterface : MonoSingletonBase<ADInterface>
{
    /// <summary>
    /// One generator shared by all Probability rolls.
    /// </summary>
    private static readonly System.Random random = new System.Random();

    /// <summary>
    /// Unity---&gt;安卓端ADInit调用Unity这个方法传广告回调
    /// </summary>
    private bool isAdInit = false;
    public bool IsAdInit
    {
        get
        {
            return isAdInit;
        }
        set
        {
            isAdInit = value;
        }
    }

    /// <summary>
    /// Only the exact, case-sensitive text "True" sets the flag; anything else, including "true",
    /// clears it, and a null result throws.
    /// </summary>
    public void SetIsAdInit(string result)
    {
        if (result.CompareTo("True") == 0)
        {
            IsAdInit = true;
        }
        else
        {
            IsAdInit = false;
        }
    }

    /// <summary>
    /// Unity---&gt;安卓端isAdOpen调用Unity这个方法传广告回调
    /// </summary>
    private bool isAdOpen = false;

    public bool IsAdOpen
    {
        get
        {
            return isAdOpen;
        }
        set
        {
            isAdOpen = value;
        }
    }

    /// <summary>
    /// Only "Open" marks ads open; Init and SendPointType pass "Open" or "Close" depending on
    /// reachability.
    /// </summary>
    public void SetIsAdOpen(string result)
    {
        if (result.CompareTo("Open") == 0)
        {
            IsAdOpen = true;

            if (!IsAdInit)
            {
            }
        }
        else
        {
            IsAdOpen = false;
        }
    }


    override public void Init()
    {
        DontDestroyOnLoad(gameObject);
        gameObject.name = "ADInterface";
        // Ads count as closed only when no network is reachable at all; carrier or local network
        // both count as open.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            //没有联网
            SetIsAdOpen("Close");
        }
        else
        {
            SetIsAdOpen("Open");
        }
    }
    /// <summary>
    /// 用广告SDK发送广告事件
    /// </summary>
    /// <param name="pointType"></param>
    public void SendPointType(ADPointType pointType)
    {
        // The open flag is re-checked on each call before an ad kind is picked.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            //没有联网
            SetIsAdOpen("Close");
        }
        else
        {
            SetIsAdOpen("Open");
        }

        // Unused means no ad is sent; events not named in the switch keep it unless the range
        // check below applies.
        ADType adType = ADType.Unused;

        switch (pointType)
        {
            case ADPointType.MainStart:
                adType = ADType.CPAD;
                break;
            case ADPointType.BuildingStart:
            case ADPointType.TreasureStart:
            case ADPointType.DailyTaskStart:
            case ADPointType.PauseStart:
            case ADPointType.CharacterStart:
                // Two independent 50% rolls: half the time nothing is sent, otherwise CPAD and
                // SceneVideoAD each come out a quarter of the time overall.
                if (Probability(50))
                {
                    if (Probability(50))
                    {
                        adType = ADType.CPAD;
                    }
                    else
                    {
                        adType = ADType.SceneVideoAD;
                    }
                }
                else
                {
                    return;
                }
                break;
            case ADPointType.GetSignReward:
            case ADPointType.CheckPoint:
            case ADPointType.PassGiftStart:
                adType = ADType.SceneVideoAD;
                break;
            case ADPointType.LevelStart:
                adType = ADType.BannerStart;
                break;
            case ADPointType.LevelEnd:
                adType = ADType.BannerEnd;
                break;
            case ADPointType.GiftStart:
            case ADPointType.ContinueFlyStart:
            case ADPointType.AdSkillStart:
            case ADPointType.LastFlyStart:
            case ADPointType.SignDoubleRewardStart:
            case ADPointType.AdvertisementRewardStart:
            case ADPointType.ResurrectStart:
                adType = ADType.NativeStartAD;
                break;
            case ADPointType.GiftEnd:
            case ADPointType.ContinueFlyEnd:
            case ADPointType.AdSkillEnd:
            case ADPointType.LastFlyEnd:
            case ADPointType.SignDoubleRewardEnd:
            case ADPointType.AdvertisementRewardEnd:
            case ADPointType.ResurrectEnd:
                adType = ADType.NativeEndAD;
                break;
            default:
                break;
        }

        // Relies on the enum's declared order: every value from RewardBoxStart through Goldenmoney
        // gets a rewarded video, overriding the switch result.
        if (pointType >= ADPointType.RewardBoxStart && pointType <= ADPointType.Goldenmoney)
        {
            adType = ADType.RewardVideoAD;
        }

        if (adType == ADType.Unused)
        {
            return;
        }

        Debug.Log("SendPointType -- 广告类型：" + adType + "    广告位置：" + pointType);

        try
        {
            using AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            using AndroidJavaObject currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
            // The Java side receives plain enum names, e.g. "CPAD" and "MainStart"; exceptions
            // such as a missing Java class or method are caught and logged.
            currentActivity.Call("ADEvent", adType.ToString(), pointType.ToString());
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    private bool Probability(int probability)
    {
        // Next(1, 101) yields 1 to 100 inclusive, so 50 succeeds for 50 of 100 values; 0 never
        // fires and 100 or more always fires.
        var result = random.Next(1, 101) <= probability;
        Debug.Log("触发概率： " + probability + ", 是否触发： " + result);
        return result;
    }

    public void ShowToast(string title, string message)
    {
        try
        {
            using AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            using AndroidJavaObject currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
            // Only the message reaches the activity's Toast method.
            currentActivity.Call("Toast", message);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    public void RefreshData()
    {

    }
}
