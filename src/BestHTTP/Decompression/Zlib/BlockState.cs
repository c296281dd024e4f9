/*
 * Block progress states with explicit values, so their order here doesn't matter.
 */
namespace BestHTTP.Decompression.Zlib
{
    internal enum BlockState
    {
        FinishDone = 3,
        FinishStarted = 2,
        NeedMore = 0,
        BlockDone = 1,
    }
}
