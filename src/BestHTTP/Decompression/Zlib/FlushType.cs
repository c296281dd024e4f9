/*
 * Flush levels; None is set to 0, and the later members count up to Finish at 4.
 */
namespace BestHTTP.Decompression.Zlib
{
    public enum FlushType
    {
        None = 0,
        Partial,
        Sync,
        Full,
        Finish
    }
}
