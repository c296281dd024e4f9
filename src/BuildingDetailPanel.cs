using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The building detail panel: holds the selected stage
/// (1-based, in step with MaininterfacePanel.SelectSceneIndex) and its three upgrade items.
/// </summary>
public class BuildingDetailPanel : PanelBase
{
    public static BuildingDetailPanel Instance;

    /// <summary>
    /// 当前选择的建筑(关卡), from 1.
    /// </summary>
    public int curSelectBuildingIndex;

    /// <summary>
    /// [stage][item], both from 1.
    /// </summary>
    public Dictionary<int, Dictionary<int, BuildingUpgradeItem>> buildingUpgradeItemDic = new Dictionary<int, Dictionary<int, BuildingUpgradeItem>>();

    public Text buildingNameText;
    public Text itemLevelText;

    private const int ItemCount = 3;

    public override void InitPanel()
    {
        Instance = this;
        base.InitPanel();
        curSelectBuildingIndex = PlayerData.Instance.GetSelectScene();
        int stageCount = BuildingData.Instance.GetDataRow();
        for (int stage = 1; stage <= stageCount; stage++)
        {
            Dictionary<int, BuildingUpgradeItem> items = new Dictionary<int, BuildingUpgradeItem>();
            for (int item = 1; item <= ItemCount; item++)
            {
                items[item] = new BuildingUpgradeItem(stage, item);
            }
            buildingUpgradeItemDic[stage] = items;
        }
        RefreshBuildingItem();
    }

    public void SelectPre()
    {
        curSelectBuildingIndex = Mathf.Max(curSelectBuildingIndex - 1, 1);
        RefreshBuildingItem();
    }

    public void SelectNext()
    {
        curSelectBuildingIndex = Mathf.Min(curSelectBuildingIndex + 1, BuildingData.Instance.GetDataRow());
        RefreshBuildingItem();
    }

    /// <summary>
    /// 解锁当前建筑 (the unlock state array is 0-based).
    /// </summary>
    public void UnlockCurrentBuildUnit()
    {
        PlayerData.Instance.SetBuildUnitUnlockState(curSelectBuildingIndex - 1, 1);
    }

    /// <summary>
    /// Redraws the selected stage's name and the levels of its items.
    /// </summary>
    public void RefreshBuildingItem()
    {
        buildingNameText.text = BuildingData.Instance.GetBuildingGroupName(curSelectBuildingIndex);
        string levels = "";
        for (int item = 1; item <= ItemCount; item++)
        {
            levels += (item > 1 ? " " : "") + "Lv" + PlayerData.Instance.GetBuildingItemLevel(curSelectBuildingIndex, item);
        }
        itemLevelText.text = levels;
    }

    public override void Back()
    {
        base.Back();
        AudioManager.Instance.PlaySound(SoundName.CloseBtClick);
        UIManager.Instance.HidePanel(PanelType.BuildingDetailPanel);
        UIManager.Instance.ShowPanel(PanelType.MaininterfacePanel);
    }
}
