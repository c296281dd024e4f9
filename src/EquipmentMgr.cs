// The equipped plane and wing, the plane model and the link effect between them.
using UnityEngine;

/// <summary>
/// 装备管理
/// </summary>
public class EquipmentMgr : MonoSingletonBase<EquipmentMgr>
{
    /// <summary>
    /// 当前装备的僚机 / 翅膀 id (0 = 未装备)
    /// </summary>
    public int curPlaneId;
    public int curWingId;

    public EquipPlaneModel planeModel;
    public GameObject wingEffect;
    public bool isPlaneRunning;

    public override void Init()
    {
        GameObject model = new GameObject("PlaneModel");
        model.transform.SetParent(transform);
        planeModel = model.AddComponent<EquipPlaneModel>();
        model.SetActive(false);
        wingEffect = new GameObject("WingEffect");
        wingEffect.transform.SetParent(transform);
        wingEffect.SetActive(false);
    }

    /// <summary>
    /// 显示当前僚机（未装备时不显示）
    /// </summary>
    public void ShowCurPlane()
    {
        planeModel.planeId = curPlaneId;
        planeModel.gameObject.SetActive(curPlaneId != 0);
    }

    public void HideCurPlane()
    {
        planeModel.gameObject.SetActive(false);
        wingEffect.SetActive(false);
        isPlaneRunning = false;
    }

    public void SetShowType(EquipPlaneModel.ShowType showType)
    {
        planeModel.showType = showType;
    }

    /// <summary>
    /// 游戏中提示连携效果
    /// </summary>
    public void ShowLinkEffectTips()
    {
        if (curPlaneId != 0)
        {
            GameUIPanel.Instance.ShowLinkEffect(EquipPlaneData.Instance.GetLinkEffect(curPlaneId));
        }
    }

    /// <summary>
    /// 结算界面显示翅膀特效
    /// </summary>
    public void SetEquipWingEffectInGameEnd()
    {
        wingEffect.SetActive(curWingId != 0);
    }

    public void CallLinkEffect(EquipLinkEffectType type)
    {
        // Rule: with a plane and a wing equipped, the wing's prop value is added as a percent
        // of the run's energy (Energy) or score (Score); otherwise nothing.
        if (curPlaneId == 0 || curWingId == 0)
        {
            return;
        }
        int percent = EquipWingData.Instance.GetPropValue(curWingId);
        GameData gameData = GameData.Instance;
        if (type == EquipLinkEffectType.Energy)
        {
            gameData.EnergyCount += gameData.EnergyCount * percent / 100;
        }
        else
        {
            gameData.ScoreCount += gameData.ScoreCount * percent / 100f;
        }
    }

    /// <summary>
    /// 僚机开始飞行（最后一飞）
    /// </summary>
    public void StartRun()
    {
        planeModel.planeId = curPlaneId;
        planeModel.gameObject.SetActive(true);
        isPlaneRunning = true;
    }
}
