/// <summary>
/// The character table, read from
/// Resources/Data/ModelData.csv. Character ids start at 1: row = id - 1.
/// </summary>
public class ModelData : SingletonBase<ModelData>
{
    private readonly CsvTable table = new CsvTable("ModelData");

    public int GetDataRow()
    {
        return table.RowCount;
    }

    /// <summary>
    /// Max level of one of the character's props (prop from 0).
    /// </summary>
    public int GetPropMaxLevel(int character, int prop)
    {
        return table.GetInts(character - 1, "PropMaxLevel")[prop];
    }
}
