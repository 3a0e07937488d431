internal sealed class FontList : FontListBase
{
    private readonly FontSource[] fonts;

    internal FontList(FontSource[] fonts)
    {
        this.fonts = fonts;
    }

    internal FontSource[] GetFonts()
    {
        FontSource[] retVal = fonts;
        return retVal;
    }
}
