/*
 * Direction for a zlib stream; Compress is 0, so it is the default.
 */
namespace BestHTTP.Decompression.Zlib
{
    public enum CompressionMode
    {
        Compress = 0,
        Decompress = 1
    }
}
