/// <summary>
/// One formatting run of a rich string: from the character position on, the text uses the font
/// with the given value (index), until the next run.
/// </summary>
internal sealed class SymbolDefinition
{
    private int position;

    private int value;

    public SymbolDefinition(int position, int value)
    {
        this.position = position;
        this.value = value;
    }

    public int GetPosition()
    {
        return position;
    }

    public void SetPosition(int position)
    {
        this.position = position;
    }

    public int GetValue()
    {
        return value;
    }

    public void SetValue(int value)
    {
        this.value = value;
    }

    public SymbolDefinition Clone()
    {
        return new SymbolDefinition(position, value);
    }

    public override bool Equals(object obj)
    {
        SymbolDefinition other = obj as SymbolDefinition;
        return other != null && other.position == position && other.value == value;
    }

    public override int GetHashCode()
    {
        int hash = 33 * position + value;
        return hash + (hash >> 5);
    }
}
