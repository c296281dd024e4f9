// The three auto-popped gift bags.
public enum GiftType
{
    ABag,
    BBag,
    CBag,
}
