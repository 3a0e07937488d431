/// <summary>
/// Integer page measurements: size, baseline, ascent, descent, leading, spacing, padding and
/// offset, plus a check on three values.
/// </summary>
internal interface IPageMetrics {
    int GetWidth();
    int GetHeight();
    int GetBaseline();
    int GetAscent();
    int GetDescent();
    int GetLeading();
    int GetSpacing();
    int GetPadding();
    int GetOffset();
    bool IsWithin(int first, int second, int third);
}
