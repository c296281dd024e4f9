/// <summary>
/// Stand-in for the game's main treasure slot data (not the real class): the chest in one of
/// the four slots and its state.
/// </summary>
public class MainTreasureItemData
{
    public int itemId;
    public MainTreasureState state;
}
