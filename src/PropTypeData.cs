using System;

/// <summary>
/// The prop type table, read from
/// Resources/Data/PropTypeData.csv. Ids are (int)PropType, from 1: row = id - 1.
/// </summary>
public class PropTypeData : SingletonBase<PropTypeData>
{
    private readonly CsvTable table = new CsvTable("PropTypeData");

    public PropType GetPropType(int id)
    {
        return Enum.Parse<PropType>(table.GetString(id - 1, "Type"));
    }

    public string GetPropIconName(int id)
    {
        return table.GetString(id - 1, "Icon");
    }
}
