/// <summary>
/// A border style of an HTML element (the CSS border-style keywords, and the RTF kinds Single and
/// Triple); Undefined means not given, Unknown a keyword that is none of these.
/// </summary>
internal enum BorderKind2
{
    Undefined = 0,
    None,
    Hidden,
    Dotted,
    Dashed,
    Solid,
    Double,
    Groove,
    Ridge,
    Inset,
    Outset,
    Single,
    Triple,
    Default,
    Unknown
}
