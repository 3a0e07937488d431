/// <summary>
/// Which header or footer of a section a part is: for every page, the first page or even pages.
/// </summary>
internal enum FooterKind
{
    HeaderDefault = 0,
    HeaderFirst = 1,
    HeaderEven = 2,
    FooterDefault = 3,
    FooterFirst = 4,
    FooterEven = 5,
}
