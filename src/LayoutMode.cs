/// <summary>
/// How list labels are written: never as their own text, only for simple numbering (Auto), or
/// always.
/// </summary>
internal enum LayoutMode
{
    Disabled = 0,
    Auto,
    Always
}
