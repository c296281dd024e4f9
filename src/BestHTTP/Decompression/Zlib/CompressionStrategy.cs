namespace BestHTTP.Decompression.Zlib
{
    /// <summary>
    /// Each member has an explicit value, so reordering or inserting members never changes an
    /// existing member's number.
    /// </summary>
    public enum CompressionStrategy
    {
        /// <summary>
        /// The default strategy is probably the best for normal data.
        /// </summary>
        Default = 0,

        /// <summary>
        /// The Filtered strategy is intended to be used most effectively with data produced by a a filter or predictor.  
        /// By this definition, filtered data consists mostly of small values with a somewhat random distribution.  In
        /// this case, the compression algorithm is tuned to compress them better.  The effect of Filtered is to force 
        /// more Huffman coding and less string matching; it is a half-step between Default and HuffmanOnly.
        /// </summary>
        Filtered = 1,

        /// <summary>
        /// Using HuffmanOnly will force the compressor to do Huffman encoding only, with no string matching.
        /// </summary>
        HuffmanOnly = 2
    }
}
