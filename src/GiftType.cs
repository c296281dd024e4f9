// Stand-in for the game's GiftType enum (not the real file): the three auto-popped gift bags.
public enum GiftType
{
    ABag,
    BBag,
    CBag,
}
