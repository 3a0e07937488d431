/// <summary>
/// Whether a parsed tag opens an element, closes one, or is both at once (&lt;br/&gt;).
/// </summary>
internal enum ClosingStyle
{
    Open = 0,
    Closing,
    SelfClosing
}
