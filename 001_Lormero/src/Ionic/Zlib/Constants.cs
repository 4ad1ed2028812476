namespace Ionic.Zlib
{
    /// <summary>
    /// Describes how to flush the current deflate operation.
    /// </summary>
    /// <remarks>
    /// The different FlushType values are useful when using a Deflate in a streaming application.
    /// </remarks>
    public enum FlushType
    {
        /// <summary>No flush at all.</summary>
        None = 0,

        /// <summary>Closes the current block, but doesn't flush it to the output.</summary>
        Partial,

        /// <summary>Use this during compression to specify that all pending output should be flushed to the output buffer and the output should be aligned on a byte boundary.  You might use this in a streaming communication scenario, so that the decompressor can get all input data available so far.  When using this with a ZlibCodec, <c>AvailableBytesIn</c> will be zero after the call if enough output space has been provided before the call.   Flushing will degrade compression and so it should be used only when necessary.</summary>
        Sync,

        /// <summary>Use this to flush the input buffer, and then read all available output from the input buffer, and then flush to the nearest byte boundary. after calling compress() <c>AvailableBytesIn</c> will be zero and all pending input will have been processed.  Empty space will be introduced into the output buffer until it ends on a byte boundary.  This should be used only when necessary, as it degrades compression.</summary>
        Full,

        /// <summary>Signals the end of the compression/decompression stream.  Subsequent calls to compress() after calling Flush.Finish will introduce undefined results. after calling compress() with Flush.Finish, <c>CodecBase.Finished</c> will be true if **all** input data has been flushed.  You must use Flush.Finish to complete the stream, even if you didn't previously call compress() with any other flush strategy. Generally, when using <c>Deflate()</c><c>Flate()</c> this signals to the compressor that the input will be presented in one pass, and all input will be presented to the compressor before ending the stream.  Some implementations of decompressors may require this, while others will not care. </summary>
        Finish,
    }

    /// <summary>
    /// Describes the stream format of a Zlib codec.
    /// </summary>
    enum ZlibStreamFlavor
    {
        /// <summary>
        /// Explicit distinct values identify the stream format: zlib, raw deflate or gzip.
        /// </summary>
        ZLIB = 1950,
        DEFLATE = 1951,
        GZIP = 1952
    }

    /// <summary>
    /// Selects the deflate routine: Store writes data uncompressed, Fast and Slow trade speed
    /// against ratio.
    /// </summary>
    enum DeflateFlavor
    {
        Store,
        Fast,
        Slow
    }

    /// <summary>
    /// Describes whether an operation is compression or decompression. 
    /// </summary>
    public enum CompressionMode
    {
        /// <summary>
        /// Explicit 0 and 1 so the numeric value stays the same if the enum is stored or passed
        /// across.
        /// </summary>
        Compress = 0,

        Decompress = 1
    }

    /// <summary>
    /// An enum for the codecBase state.
    /// </summary>
    enum BlockState
    {
        /// <summary>
        /// The order runs from in progress to finished, and later states accept less input.
        /// </summary>
        NeedMore = 0,     // block not completed, need more input or more output
        BlockDone,        // block flush performed
        FinishStarted,    // finish started, need only more output at next deflate
        FinishDone        // finish done, accept no more input or output
    }

    /// <summary>
    /// Describes options for how the compression algorithm is executed.  Different strategies
    /// work better on different sorts of data.  The strategy parameter can affect the compression 
    /// ratio and the speed of compression but not the correctness of the compressed data.
    /// </summary>
    public enum CompressionStrategy
    {
        /// <summary>
        /// The default strategy is probably the best for normal data.
        /// </summary>
        Default = 0,

        /// <summary>
        /// The <c>Filtered</c> strategy is intended to be used most effectively with data produced by a 
        /// filter or predictor.  By this definition, filtered data consists mostly of small values with
        /// a somewhat random distribution.  In this case, the compression algorithm is tuned to
        /// compress them better.  The effect of <c>Filtered</c> is to force more Huffman coding and less
        /// string matching; it is somewhat intermediate between <c>Default</c> and <c>HuffmanOnly</c>.
        /// </summary>
        Filtered = 1,

        /// <summary>
        /// Using <c>HuffmanOnly</c> will force the compressor to do Huffman encoding only, with no
        /// string matching.
        /// </summary>
        HuffmanOnly = 2,
    }
}
