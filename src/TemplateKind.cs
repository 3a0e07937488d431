/// <summary>
/// The kind of a style (IChart): paragraph, character, table or list style.
/// </summary>
internal enum TemplateKind
{
    Paragraph = 0,
    Character = 1,
    Table = 2,
    List = 3,
}
