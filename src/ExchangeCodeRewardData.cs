/// <summary>
/// The exchange code reward table, read from
/// Resources/Data/ExchangeCodeRewardData.csv. Slots start at 1: row = slot - 1.
/// </summary>
public class ExchangeCodeRewardData : SingletonBase<ExchangeCodeRewardData>
{
    private readonly CsvTable table = new CsvTable("ExchangeCodeRewardData");

    /// <summary>
    /// The PropTypeData id of the slot's reward.
    /// </summary>
    public int GetRewardId(int slot)
    {
        return table.GetInt(slot - 1, "RewardId");
    }

    public int GetRewardCount(int slot)
    {
        return table.GetInt(slot - 1, "RewardCount");
    }
}
