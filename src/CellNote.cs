/// <summary>
/// The note of a cell (CellIndex): the text box that shows it, whose cell it names.
/// </summary>
internal sealed class CellNote
{
    private readonly TextShape shape;

    public CellNote(TextShape shape)
    {
        this.shape = shape;
    }

    public int Row
    {
        get { return shape.Row; }
    }

    public int Column
    {
        get { return shape.aiaw(); }
    }

    public TextShape GetShape()
    {
        return shape;
    }

    public string GetText()
    {
        return shape.aiax();
    }

    public void SetText(string text)
    {
        shape.SetText(text);
    }

    /// <summary>Moves the note to another row of its column.</summary>
    public void MoveToRow(int row)
    {
        shape.SetCell(row, shape.aiaw());
    }

    public void MoveToColumn(int column)
    {
        shape.SetCell(shape.Row, column);
    }
}
