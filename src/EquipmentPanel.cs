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

    private List<EquipmentPanelItem> planeItems = new List<EquipmentPanelItem>();
    private List<EquipmentPanelItem> wingItems = new List<EquipmentPanelItem>();

    public override void InitPanel()
    {
        Instance = this;
        base.InitPanel();
        // Ids start at 1, one per table row.
        for (int id = 1; id <= SingletonBase<EquipPlaneData>.Instance.GetDataRow(); id++)
        {
            planeItems.Add(CreateItem(id, EquipType.Plane));
        }
        for (int id = 1; id <= SingletonBase<EquipWingData>.Instance.GetDataRow(); id++)
        {
            wingItems.Add(CreateItem(id, EquipType.Wing));
        }
        SetItemSelect(MonoSingletonBase<EquipmentMgr>.Instance.curPlaneId, EquipType.Plane);
        SetItemSelect(MonoSingletonBase<EquipmentMgr>.Instance.curWingId, EquipType.Wing);
        PlaneClick();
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
        return planeItems.Exists(item => item.canUpgrade) || wingItems.Exists(item => item.canUpgrade);
    }

    /// <summary>
    /// Redraws every item (levels, costs, locks).
    /// </summary>
    public void Refresh()
    {
        for (int i = 0; i < planeItems.Count; i++)
        {
            planeItems[i].SetData(planeItems[i].id, EquipType.Plane);
        }
        for (int i = 0; i < wingItems.Count; i++)
        {
            wingItems[i].SetData(wingItems[i].id, EquipType.Wing);
        }
    }

    /// <summary>
    /// 装备: the item becomes the selected one of its kind and is equipped.
    /// </summary>
    public void SetItemSelect(int id, EquipType equipType)
    {
        List<EquipmentPanelItem> items = equipType == EquipType.Wing ? wingItems : planeItems;
        for (int i = 0; i < items.Count; i++)
        {
            items[i].SetSelect(items[i].id == id);
        }
        if (equipType == EquipType.Wing)
        {
            MonoSingletonBase<EquipmentMgr>.Instance.curWingId = id;
        }
        else
        {
            MonoSingletonBase<EquipmentMgr>.Instance.curPlaneId = id;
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
        for (int i = 0; i < planeItems.Count; i++)
        {
            planeItems[i].gameObject.SetActive(equipType == EquipType.Plane);
        }
        for (int i = 0; i < wingItems.Count; i++)
        {
            wingItems[i].gameObject.SetActive(equipType == EquipType.Wing);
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
