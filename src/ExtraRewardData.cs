using System;

/// <summary>
/// The guide extra reward table, read from
/// Resources/Data/ExtraRewardData.csv. Ids start at 1: row = id - 1; each cell holds the
/// rewards joined with "|", in the same order.
/// </summary>
public class ExtraRewardData : SingletonBase<ExtraRewardData>
{
    private readonly CsvTable table = new CsvTable("ExtraRewardData");

    public string[] getRewardIconArr(int id)
    {
        return table.GetStrings(id - 1, "Icons");
    }

    public int[] getRewardCountsArr(int id)
    {
        return table.GetInts(id - 1, "Counts");
    }

    /// <summary>
    /// The reward types, stored as (int)PropType.
    /// </summary>
    public PropType[] getRewardTypeArr(int id)
    {
        return Array.ConvertAll(table.GetInts(id - 1, "Types"), t => (PropType)t);
    }
}
