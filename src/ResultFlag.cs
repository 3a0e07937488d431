/// <summary>
/// Whether an element is shown: a display or visibility of none hides it.
/// </summary>
internal enum ResultFlag
{
    Visible = 0,
    Hidden
}
