// Stand-in for the 7-Zip SDK's CoderPropID enum (no package serves it): a few plain members for
// ICoder.cs to name, not the original.
namespace SevenZip
{
    /// <summary>
    /// The coder property ids that ISetCoderProperties takes. Nothing in this code reads them.
    /// </summary>
    public enum CoderPropID
    {
        DictionarySize,
        PosStateBits,
        LitContextBits,
        LitPosBits,
        NumFastBytes,
        MatchFinder,
        EndMarker
    }
}
