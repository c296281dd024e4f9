// Asks the Java side for a reward video and hands its answer back to the caller.
using System;
using UnityEngine;

/// <summary>
/// 激励视频广告控制
/// </summary>
public class AdvertisementControl : MonoSingletonBase<AdvertisementControl>
{
    private AdvertisementData.SwitchType curType;
    private Action<bool> finishCallback;

    /// <summary>
    /// 广告开关
    /// </summary>
    public bool GetSwitch(AdvertisementData.SwitchType type)
    {
        return AdvertisementData.Instance.GetSwitch(type);
    }

    /// <summary>
    /// 播放视频广告，结果由安卓端调用VideoFinish返回
    /// </summary>
    public void ShowAdvertisement(AdvertisementData.SwitchType type, Action<bool> callback)
    {
        curType = type;
        finishCallback = callback;
        try
        {
            using AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            using AndroidJavaObject currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("ShowVideo", type.ToString());
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    /// <summary>
    /// 安卓端回调："True" 看完，其他为失败。The kept callback runs once, then is forgotten.
    /// </summary>
    public void VideoFinish(string result)
    {
        if (finishCallback == null)
        {
            return;
        }
        bool isSuccess = result == "True";
        Action<bool> callback = finishCallback;
        finishCallback = null;
        if (isSuccess)
        {
            AdvertisementData.Instance.AddAdvertiseTimes(curType);
        }
        callback(isSuccess);
    }
}
