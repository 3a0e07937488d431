/// <summary>
/// The faults a JPEG compression stage reports through DecodeContext.tlv.
/// </summary>
internal enum ErrorCode2
{
    /// <summary>The main controller was started in a mode other than pass-through.</summary>
    UnexpectedReset,
    /// <summary>The coefficient controller cannot serve the requested buffer mode.</summary>
    BadBufferMode,
    /// <summary>A scan names a Huffman table that is not defined (argument: its number).</summary>
    NoHuffmanTable,
    /// <summary>A Huffman table's counts or symbols do not form a valid code.</summary>
    BadHuffmanTable,
    /// <summary>An optimal code needed more than 32 bits for some symbol.</summary>
    HuffmanCodeTooLong,
    /// <summary>The encoder was asked for a scan kind it does not handle.</summary>
    NotCompiled,
    /// <summary>A DCT coefficient is out of the range its precision allows.</summary>
    BadDctCoefficient,
    /// <summary>A symbol to send has no code in the table.</summary>
    HuffmanMissingCode
}
