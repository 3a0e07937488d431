/// <summary>
/// The class of value a formatting property takes (a number, a colour, a keyword, ...), and the
/// kind of one part of a shorthand value.
/// </summary>
internal enum NodeFlags
{
    Empty = 0,
    Number,
    Keyword,
    Style,
    Color,
    Fill,
    FontName,
    Size,
    Weight,
    Slant,
    Variant,
    Normal,
    Alignment
}
