/// <summary>
/// Stream header codes: -1 marks unknown, and 1, 2 and 4 are separate single bits.
/// </summary>
public enum StreamHeader : int {
    UNKNOWN = -1,
    ENCODING2D = 1,
    UNCOMPRESSED = 2,
    FILLBITS = 4,
}
