/// <summary>
/// The text encodings that the HTML converter's DetectFormat tells apart (in the order it tests
/// them); Default is any other, or none detected.
/// </summary>
internal enum CompressionLevel
{
    Fastest = 0,
    Maximum,
    Fast,
    High,
    Normal,
    Store,
    Default
}
