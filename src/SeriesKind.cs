/// <summary>
/// The part of a table that a conditional table-style format (ChartSeries) applies to. None is
/// the whole table. The values are those the style presets pass as numbers: 1 to 4 the row and
/// column bands, 5 to 8 the first and last column and row, 9 to 12 the corner cells.
/// </summary>
internal enum SeriesKind
{
    None = 0,
    OddRowBand = 1,
    EvenRowBand = 2,
    OddColumnBand = 3,
    EvenColumnBand = 4,
    FirstColumn = 5,
    LastColumn = 6,
    FirstRow = 7,
    LastRow = 8,
    TopLeftCell = 9,
    TopRightCell = 10,
    BottomLeftCell = 11,
    BottomRightCell = 12,
}
