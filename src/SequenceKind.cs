/// <summary>
/// When footnote or endnote numbers start again: never, in each section or on each page.
/// </summary>
internal enum SequenceKind
{
    Continuous = 0,
    PerSection = 1,
    PerPage = 2,
}
