/// <summary>
/// An indirect object of a PDF file being written: its object number, handed out by the writer,
/// and how it writes itself (WriteTo, once the writer gets to it).
/// </summary>
internal abstract class GraphicsState
{
    private readonly int objectNumber;

    protected GraphicsState(int objectNumber)
    {
        this.objectNumber = objectNumber;
    }

    public int GetObjectNumber()
    {
        return objectNumber;
    }

    /// <summary>
    /// Writes the object (and the objects only it refers to) to the file.
    /// </summary>
    public abstract void WriteTo(PdfWriter writer);

    /// <summary>A number as PDF syntax writes it (a dot for decimals, at most four of them).</summary>
    protected static string Number(double value)
    {
        return value.ToString("0.####", System.Globalization.CultureInfo.InvariantCulture);
    }
}
