/// <summary>
/// Where a position stands: at the start or the end of its node (or collection), or inside the
/// text of a run at an offset.
/// </summary>
internal enum MatchOutcome
{
    Start = 0,
    End = 1,
    InsideText = 2,
}
