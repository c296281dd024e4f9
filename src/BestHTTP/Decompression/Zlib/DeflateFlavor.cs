/*
 * Three internal deflate variants, numbered 0 to 2 in declaration order.
 */
namespace BestHTTP.Decompression.Zlib
{
    internal enum DeflateFlavor
    {
        Store,
        Fast,
        Slow
    }
}
