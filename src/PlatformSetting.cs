using UnityEngine;

/// <summary>
/// 平台设置: which operator build (PlatformType) and which pay version (PayVersionType) this is.
/// Loaded like BuildSetting from Resources/Config/PlatformSetting, a JSON object whose values
/// overwrite the defaults below, enums written as their numbers, e.g.
/// {"PlatformType": 0, "PayVersionType": 0} for YiDong and LiBaoBai.
/// </summary>
public class PlatformSetting : ScriptableObject
{
    public static PlatformSetting Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = Resources.Load<PlatformSetting>("Config/PlatformSetting");
            }
            return _instance;
        }
    }

    [Header("运营商平台")]
    public PlatformItemType PlatformType = PlatformItemType.YiDong;

    [Header("付费版本")]
    public PayVersionItemType PayVersionType = PayVersionItemType.LiBaoBai;

    private static PlatformSetting _instance = null;
}
