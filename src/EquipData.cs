/// <summary>
/// An equipment table (planes or wings), read from Resources/Data/&lt;T&gt;.csv. Ids start at 1:
/// row = id - 1.
/// </summary>
public abstract class EquipData<T> : SingletonBase<T> where T : new()
{
    protected readonly CsvTable table = new CsvTable(typeof(T).Name);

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

    /// <summary>
    /// The stage (from 1) whose unlock unlocks this item.
    /// </summary>
    public int GetUnLock(int id)
    {
        return table.GetInt(id - 1, "UnLock");
    }

    /// <summary>
    /// Id of the item that the stage (from 1) unlocks, 0 if none.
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
