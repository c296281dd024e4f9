/// <summary>
/// The plane equipment table, read from Resources/Data/EquipPlaneData.csv.
/// </summary>
public class EquipPlaneData : EquipData<EquipPlaneData>
{
    public int GetBaseValue(int id)
    {
        return table.GetInt(id - 1, "BaseValue");
    }
}
