/// <summary>
/// The character prop upgrade table, read from
/// Resources/Data/PropUpgradeData.csv. Upgrade ids start at 1: row = id - 1.
/// </summary>
public class PropUpgradeData : SingletonBase<PropUpgradeData>
{
    private readonly CsvTable table = new CsvTable("PropUpgradeData");

    /// <summary>
    /// The PropTypeData id of what the upgrade costs.
    /// </summary>
    public int GetPropTypeId(int upgradeId)
    {
        return table.GetInt(upgradeId - 1, "PropTypeId");
    }

    /// <summary>
    /// Cost of the upgrade from the given level to the next.
    /// </summary>
    public int GetPropUpgradeCost(int upgradeId, int level)
    {
        return table.GetInts(upgradeId - 1, "Cost")[level];
    }
}
