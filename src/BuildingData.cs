/// <summary>
/// The stage (building group) table, read from
/// Resources/Data/BuildingData.csv. Stage indexes start at 1: row = index - 1.
/// </summary>
public class BuildingData : SingletonBase<BuildingData>
{
    private readonly CsvTable table = new CsvTable("BuildingData");

    /// <summary>
    /// 关卡(建筑群)数量
    /// </summary>
    public int GetDataRow()
    {
        return table.RowCount;
    }

    public int GetUnlockBuildingGroupCostTypeId(int index)
    {
        return table.GetInt(index - 1, "UnlockCostTypeId");
    }

    public int GetUnlockBuildingGroupCostCount(int index)
    {
        return table.GetInt(index - 1, "UnlockCostCount");
    }

    /// <summary>
    /// The name on the unlock panel; may hold a literal "\n" that the panel turns into a line break.
    /// </summary>
    public string GetUnlockBuildingGroupName(int index)
    {
        return table.GetString(index - 1, "UnlockName");
    }

    public string GetUnlockBuildingGroupTitle(int index)
    {
        return table.GetString(index - 1, "UnlockTitle");
    }

    public string GetUnlockIcon(int index)
    {
        return table.GetString(index - 1, "UnlockIcon");
    }

    /// <summary>
    /// The stage's plain name, by the stage (from 1) that an equipment's unlock value names.
    /// </summary>
    public string GetBuildingGroupName(int unlock)
    {
        return table.GetString(unlock - 1, "GroupName");
    }
}
