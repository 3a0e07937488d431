/// <summary>
/// Singly linked node: a long value and a reference to the next node.
/// </summary>
internal sealed class LinkedValue
{
    public long Value;
    public LinkedValue Next;
}
