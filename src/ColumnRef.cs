/// <summary>
/// Anything that supplies a text label through GetLabel.
/// </summary>
internal interface ColumnRef
{
    string GetLabel();
}
