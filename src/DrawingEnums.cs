/// <summary>
/// The states of the parse of a drawing's records (ChunkOwner): which container or record the
/// parser is in, and so where a record's body goes.
/// </summary>
internal enum ParseState
{
    Initial,
    Drawing,
    DrawingHeader,
    GroupContainer,
    ShapeContainer,
    ShapeHeader,
    Properties,
    ExtraProperties,
    Anchor,
    ChildAnchor,
    GroupHeader,
}

/// <summary>
/// The compound line style of a shape's outline (property 0x1CD, [MS-ODRAW] MSOLINESTYLE); None is
/// the single line, which a shape without the property draws.
/// </summary>
internal enum DisplayMode
{
    None = 0,
    Double = 1,
    ThickThin = 2,
    ThinThick = 3,
    Triple = 4,
}

/// <summary>
/// The dashing of a shape's outline (property 0x1CE, [MS-ODRAW] MSOLINEDASHING); None is a solid
/// line. Dash (2) with a round line end (property 0x1D7 set to 0) reads as DashAlternate.
/// </summary>
internal enum PageFormat
{
    None = 0,
    DashSystem = 1,
    Dash = 2,
    DashDotSystem = 3,
    DashDotDotSystem = 4,
    Dot = 5,
    LongDot = 6,
    LongDash = 7,
    DashDot = 8,
    LongDashDot = 9,
    LongDashDotDot = 10,
    DashAlternate = 61442,
}
