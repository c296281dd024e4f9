/// <summary>
/// The wing equipment table, read from Resources/Data/EquipWingData.csv.
/// </summary>
public class EquipWingData : EquipData<EquipWingData>
{
    public int GetPropValue(int id)
    {
        return table.GetInt(id - 1, "PropValue");
    }
}
