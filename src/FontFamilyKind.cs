/// <summary>
/// The family of a font as a rich-text font table gives it (\fnil, \froman, \fswiss, \fmodern,
/// \fscript, \fdecor, \ftech).
/// </summary>
internal enum FontFamilyKind
{
    Nil = 0,
    Roman,
    Swiss,
    Modern,
    Script,
    Decor,
    Tech
}
