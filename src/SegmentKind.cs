/// <summary>
/// What a hyperlink's target is, as its HLINK record gives it: none (Plain), a target kept as a
/// string (Special), a URL (Line3D, a URL moniker) or a file (List, a file moniker).
/// </summary>
internal enum SegmentKind
{
    Plain,
    Special,
    Line3D,
    List,
}
