/// <summary>
/// Holds the LayoutResult array given at construction; GetFonts returns that same array reference.
/// </summary>
internal sealed class FontList : FontListBase
{
    private readonly LayoutResult[] fonts;

    internal FontList(LayoutResult[] fonts)
    {
        this.fonts = fonts;
    }

    internal LayoutResult[] GetFonts()
    {
        LayoutResult[] retVal = fonts;
        return retVal;
    }
}
