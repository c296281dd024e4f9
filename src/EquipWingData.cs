/// <summary>
/// The wing equipment table, read from
/// Resources/Data/EquipWingData.csv. Ids start at 1: row = id - 1.
/// </summary>
public class EquipWingData : SingletonBase<EquipWingData>
{
    private readonly CsvTable table = new CsvTable("EquipWingData");

    public int GetDataRow()
    {
        return table.RowCount;
    }

    public string GetName(int id)
    {
        return table.GetString(id - 1, "Name");
    }

    public string GetImg(int id)
    {
        return table.GetString(id - 1, "Img");
    }

    /// <summary>
    /// 升级基础花费(钥匙), multiplied by the next level by the callers.
    /// </summary>
    public int GetCost(int id)
    {
        return table.GetInt(id - 1, "Cost");
    }

    /// <summary>
    /// 效果描述, holds a {0} for the value.
    /// </summary>
    public string GetDesc(int id)
    {
        return table.GetString(id - 1, "Desc");
    }

    /// <summary>
    /// 连携效果描述; its spaces become line breaks on screen.
    /// </summary>
    public string GetLinkEffect(int id)
    {
        return table.GetString(id - 1, "LinkEffect");
    }

    /// <summary>
    /// 每级提升
    /// </summary>
    public int GetPropUp(int id)
    {
        return table.GetInt(id - 1, "PropUp");
    }

    public int GetPropValue(int id)
    {
        return table.GetInt(id - 1, "PropValue");
    }

    /// <summary>
    /// The stage (from 1) whose unlock unlocks this wing.
    /// </summary>
    public int GetUnLock(int id)
    {
        return table.GetInt(id - 1, "UnLock");
    }

    /// <summary>
    /// Id of the wing that the stage (from 1) unlocks, 0 if none.
    /// </summary>
    public int GetIdByBuildingIndex(int index)
    {
        for (int i = 0; i < table.RowCount; i++)
        {
            if (table.GetInt(i, "UnLock") == index)
            {
                return table.GetInt(i, "Id");
            }
        }
        return 0;
    }
}
