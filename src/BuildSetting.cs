/*
 * Holds build-time feature switches as a ScriptableObject asset, loaded lazily from Resources at
 * "Config/BuildSetting" on first access to Instance and cached in a static field.
 */
using UnityEngine;

public class BuildSetting : ScriptableObject
{
    public static BuildSetting Instance
    {
        get
        {
            // If the asset is missing, Load returns null, so Instance stays null and every later
            // access retries the load.
            if (_instance == null)
            {
                _instance = Resources.Load<BuildSetting>("Config/BuildSetting");
            }
            return _instance;
        }
    }

    [Header("显示出版单位、著作权人")]
    public bool showCompanyInfo = false;

    [Header("显示用户协议和隐私政策")]
    public bool showInfoPanel = false;

    [Header("是否打开IOS推送")]
    public bool isOpenPushNotificationIOS = true;

    [Header("是否打开免费广告礼物")]
    public bool isOpenFreeAdvertise = true;

    [Header("是否打开红包")]
    public bool isOpenRedPack = true;

    [Header("沙盒模式接口")]
    public bool showSandBoxBtn = true;

    private static BuildSetting _instance = null;
}
