/// <summary>
/// How a header or footer part is taken into the converted document: not at all, as given (raw
/// rich text), or converted from HTML.
/// </summary>
internal enum ConversionMode
{
    None = 0,
    Raw,
    Convert
}
