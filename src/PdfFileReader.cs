using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Reads the objects of a PDF file: every "N G obj ... endobj" at the top level of the file (a
/// later one of a number replaces an earlier, as incremental updates do), with stream data
/// skipped by its Length, and the catalog named by the trailer's Root. Objects kept inside
/// object streams are not unpacked. The handler hears (object index, object count so far).
/// </summary>
internal sealed class PdfFileReader
{
    private static readonly Regex ObjectStart = new Regex(@"(?<![0-9])(\d+)\s+(\d+)\s+obj\b", RegexOptions.Compiled);
    private static readonly Regex DirectLength = new Regex(@"/Length\s+(\d+)(?!\s+\d+\s+R)", RegexOptions.Compiled);
    private static readonly Regex Root = new Regex(@"/Root\s+(\d+)\s+\d+\s+R", RegexOptions.Compiled);
    private readonly string text;
    private readonly Dictionary<int, PdfObject> objects = new Dictionary<int, PdfObject>();
    private ValueChangedHandler handler;
    private int root;

    internal PdfFileReader(Stream stream)
    {
        MemoryStream copy = new MemoryStream();
        stream.CopyTo(copy);
        // One character a byte, so positions in the text are byte offsets.
        text = Encoding.GetEncoding(28591).GetString(copy.ToArray());
    }

    internal void SetHandler(ValueChangedHandler value)
    {
        handler = value;
    }

    internal void Parse()
    {
        int position = 0;
        int index = 0;
        while (true)
        {
            Match start = ObjectStart.Match(text, position);
            if (!start.Success)
            {
                break;
            }
            int bodyStart = start.Index + start.Length;
            int end = FindEnd(bodyStart);
            if (end < 0)
            {
                break;
            }
            int number = int.Parse(start.Groups[1].Value);
            int generation = int.Parse(start.Groups[2].Value);
            objects[number] = new PdfObject(number, generation, text.Substring(bodyStart, end - bodyStart).Trim('\r', '\n', ' '));
            position = end + "endobj".Length;
            if (handler != null)
            {
                handler(index, objects.Count);
            }
            index++;
        }
        MatchCollection roots = Root.Matches(text);
        if (roots.Count > 0)
        {
            root = int.Parse(roots[roots.Count - 1].Groups[1].Value);
        }
    }

    /// <summary>The position of the object's "endobj", stepping over its stream data.</summary>
    private int FindEnd(int bodyStart)
    {
        int end = text.IndexOf("endobj", bodyStart, System.StringComparison.Ordinal);
        int stream = text.IndexOf("stream", bodyStart, System.StringComparison.Ordinal);
        if (stream < 0 || (end >= 0 && stream > end))
        {
            return end;
        }
        int data = stream + "stream".Length;
        if (data < text.Length && text[data] == '\r')
        {
            data++;
        }
        if (data < text.Length && text[data] == '\n')
        {
            data++;
        }
        Match length = DirectLength.Match(text.Substring(bodyStart, stream - bodyStart));
        int after = length.Success ? data + int.Parse(length.Groups[1].Value) : data;
        int endStream = text.IndexOf("endstream", System.Math.Min(after, text.Length), System.StringComparison.Ordinal);
        if (endStream < 0)
        {
            endStream = text.IndexOf("endstream", data, System.StringComparison.Ordinal);
        }
        return endStream < 0 ? -1 : text.IndexOf("endobj", endStream, System.StringComparison.Ordinal);
    }

    /// <summary>The objects read, by number.</summary>
    internal Dictionary<int, PdfObject> GetObjects()
    {
        return objects;
    }

    /// <summary>The number of the document catalog (0 when there is no trailer Root).</summary>
    internal int GetRoot()
    {
        return root;
    }
}
