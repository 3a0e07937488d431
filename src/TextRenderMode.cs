/// <summary>
/// The direction of the text in a shape: across, turned a quarter, or stacked.
/// </summary>
internal enum TextRenderMode
{
    Horizontal = 0,
    Rotated = 1,
    Vertical = 2,
}
