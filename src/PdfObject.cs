using System.Collections;
using System.IO;
using System.Text;

/// <summary>
/// One indirect object of a PDF file: its number and its body (dictionary, array or value, with
/// any stream), one character a byte.
/// </summary>
internal sealed class PdfObject
{
    internal int Number;
    internal readonly int Generation;
    internal string Body;

    internal PdfObject(int number, int generation, string body)
    {
        Number = number;
        Generation = generation;
        Body = body;
    }

    /// <summary>Writes "N 0 obj", the body and "endobj"; returns the count of bytes written.</summary>
    internal long WriteTo(Stream stream)
    {
        byte[] data = Encoding.GetEncoding(28591).GetBytes(Number + " 0 obj\n" + Body + "\nendobj\n");
        stream.Write(data, 0, data.Length);
        return data.Length;
    }
}

/// <summary>
/// Orders PDF objects by their number.
/// </summary>
internal sealed class ObjectComparer : IComparer
{
    public int Compare(object x, object y)
    {
        return ((PdfObject)x).Number.CompareTo(((PdfObject)y).Number);
    }
}
