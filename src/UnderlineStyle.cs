/// <summary>
/// Excel underline styles, including the single and double accounting ones.
/// </summary>
internal enum UnderlineStyle : byte
{
    xlUnderlineStyleNone = 0,
    xlUnderlineStyleSingle = 1,
    xlUnderlineStyleDouble = 2,
    xlUnderlineStyleSingleAccounting = 33,
    xlUnderlineStyleDoubleAccounting = 34,
}
