/// <summary>
/// The building upgrade item: one of the three items of a
/// stage in BuildingDetailPanel, stage and item 1-based.
/// </summary>
public class BuildingUpgradeItem
{
    public int stage;
    public int item;

    public BuildingUpgradeItem(int stage, int item)
    {
        this.stage = stage;
        this.item = item;
    }

    /// <summary>
    /// 升级成功: the item goes up one level (the caller saves).
    /// </summary>
    public void SuccessUpgrade()
    {
        int level = PlayerData.Instance.GetBuildingItemLevel(stage, item);
        PlayerData.Instance.SetBuildingItemLevel(stage, item, level + 1);
        BuildingDetailPanel.Instance.RefreshBuildingItem();
    }
}
