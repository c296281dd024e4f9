/// <summary>
/// The main treasure slot data: the chest in one of
/// the four slots and its state.
/// </summary>
public class MainTreasureItemData
{
    public int itemId;
    public MainTreasureState state;
}
