using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ad table, read from
/// Resources/Data/AdvertisementData.csv: one row per SwitchType with its switch (1 = on).
/// SetSwitch is what the remote ad config would set; the view counts are kept in PlayerPrefs.
/// </summary>
public class AdvertisementData : SingletonBase<AdvertisementData>
{
    public enum SwitchType
    {
        adBtn,
        adRedPacket,
        adUnlockBase,
        adLastFly,
        gameEnd,
        getKey,
    }

    private readonly CsvTable table = new CsvTable("AdvertisementData");
    private readonly Dictionary<SwitchType, bool> switches = new Dictionary<SwitchType, bool>();
    private int adBtnRow;

    public AdvertisementData()
    {
        for (int i = 0; i < table.RowCount; i++)
        {
            SwitchType type = Enum.Parse<SwitchType>(table.GetString(i, "Switch"));
            switches[type] = table.GetInt(i, "Open") == 1;
            if (type == SwitchType.adBtn)
            {
                adBtnRow = i;
            }
        }
    }

    public bool GetSwitch(SwitchType type)
    {
        return switches[type];
    }

    public void SetSwitch(SwitchType type, bool isOpen)
    {
        switches[type] = isOpen;
    }

    // The ad button's reward is on the adBtn row: false = the reward shown on the button, true = the reward granted after the video.
    public PropType GetAdBtnRewardType(bool isGet)
    {
        return (PropType)table.GetInt(adBtnRow, isGet ? "GetRewardType" : "ShowRewardType");
    }

    public int GetAdBtnRewardCount(bool isGet)
    {
        return table.GetInt(adBtnRow, isGet ? "GetRewardCount" : "ShowRewardCount");
    }

    /// <summary>
    /// 已观看次数
    /// </summary>
    public int GetAdvertiseTimes(SwitchType type)
    {
        return PlayerPrefs.GetInt("AdvertiseTimes" + type, 0);
    }

    public void AddAdvertiseTimes(SwitchType type)
    {
        PlayerPrefs.SetInt("AdvertiseTimes" + type, GetAdvertiseTimes(type) + 1);
    }
}
