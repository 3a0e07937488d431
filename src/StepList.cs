/// <summary>
/// One section of a rich-text document's body: the content read up to a section break.
/// </summary>
internal sealed class StepList : ElementBase2
{
}
