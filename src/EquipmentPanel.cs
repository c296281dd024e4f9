using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The equipment panel: one EquipmentPanelItem per plane
/// and per wing, in two tabs, planes first.
/// </summary>
public class EquipmentPanel : PanelBase
{
    public static EquipmentPanel Instance;

    /// <summary>
    /// Copied once per plane and wing; its starContainer must hold the 5 stars.
    /// </summary>
    public EquipmentPanelItem itemPrefab;
    public Transform itemContainer;

    private List<EquipmentPanelItem> items = new List<EquipmentPanelItem>();

    public override void InitPanel()
    {
        Instance = this;
        base.InitPanel();
        // Ids start at 1, one per table row.
        for (int id = 1; id <= EquipPlaneData.Instance.GetDataRow(); id++)
        {
            items.Add(CreateItem(id, EquipType.Plane));
        }
        for (int id = 1; id <= EquipWingData.Instance.GetDataRow(); id++)
        {
            items.Add(CreateItem(id, EquipType.Wing));
        }
        SetItemSelect(EquipmentMgr.Instance.curPlaneId, EquipType.Plane);
        SetItemSelect(EquipmentMgr.Instance.curWingId, EquipType.Wing);
        PlaneClick();
    }

    /// <summary>
    /// Opening the list redraws it from the save as it is now (a stage unlocked since, levels, keys).
    /// </summary>
    public override void ShowPanelCallBack()
    {
        base.ShowPanelCallBack();
        Refresh();
    }

    private EquipmentPanelItem CreateItem(int id, EquipType equipType)
    {
        EquipmentPanelItem item = Instantiate(itemPrefab);
        item.transform.SetParent(itemContainer, false);
        item.gameObject.name = equipType + id.ToString();
        item.SetData(id, equipType);
        return item;
    }

    /// <summary>
    /// 是否显示装备提示: some plane or wing can be upgraded now.
    /// </summary>
    public bool IsShowEquipTips()
    {
        return items.Exists(item => item.canUpgrade);
    }

    /// <summary>
    /// Redraws every item (levels, costs, locks).
    /// </summary>
    public void Refresh()
    {
        for (int i = 0; i < items.Count; i++)
        {
            items[i].SetData(items[i].id, items[i].equipType);
        }
    }

    /// <summary>
    /// 装备: the item becomes the selected one of its kind and is equipped.
    /// </summary>
    public void SetItemSelect(int id, EquipType equipType)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].equipType == equipType)
            {
                items[i].SetSelect(items[i].id == id);
            }
        }
        if (equipType == EquipType.Wing)
        {
            EquipmentMgr.Instance.curWingId = id;
        }
        else
        {
            EquipmentMgr.Instance.curPlaneId = id;
        }
    }

    /// <summary>
    /// 僚机页签
    /// </summary>
    public void PlaneClick()
    {
        ShowTab(EquipType.Plane);
    }

    /// <summary>
    /// 翅膀页签
    /// </summary>
    public void WingClick()
    {
        ShowTab(EquipType.Wing);
    }

    private void ShowTab(EquipType equipType)
    {
        for (int i = 0; i < items.Count; i++)
        {
            items[i].gameObject.SetActive(items[i].equipType == equipType);
        }
    }

    public override void Back()
    {
        base.Back();
        AudioManager.Instance.PlaySound(SoundName.CloseBtClick);
        UIManager.Instance.HidePanel(PanelType.EquipmentPanel);
        UIManager.Instance.ShowPanel(PanelType.MaininterfacePanel);
    }
}
