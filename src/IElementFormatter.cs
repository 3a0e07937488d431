/// <summary>
/// Takes a layout, a BigNumber and a font list, and returns a LayoutResult.
/// </summary>
internal interface IElementFormatter {
    LayoutResult ApplyFormat(LayoutResult layout, BigNumber number, FontListBase fonts);
}
