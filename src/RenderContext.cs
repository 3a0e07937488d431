using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// The PDF file a text renderer writes: numbers objects, writes them to the stream as they are
/// finished (in any order), and at Finish writes the cross-reference table and trailer.
/// </summary>
internal sealed class RenderContext
{
    private readonly Stream stream;
    private long position;
    private readonly List<long> offsets = new List<long>();
    private readonly List<PageContent> pending = new List<PageContent>();
    private int root;
    private bool finished;

    internal RenderContext(Stream stream)
    {
        this.stream = stream;
        offsets.Add(0);
        Write("%PDF-1.4\n");
        WriteBytes(new byte[] { (byte)'%', 0xE2, 0xE3, 0xCF, 0xD3, (byte)'\n' });
    }

    /// <summary>A new object number; its object is written later.</summary>
    internal int NewObject()
    {
        offsets.Add(-1);
        return offsets.Count - 1;
    }

    /// <summary>Sets the document catalog's object number (the trailer's Root).</summary>
    internal void SetRoot(int number)
    {
        root = number;
    }

    internal void WriteObject(int number, string body)
    {
        offsets[number] = position;
        Write(number + " 0 obj\n" + body + "\nendobj\n");
    }

    /// <summary>Writes a stream object of the given data (its Length is added to the dictionary).</summary>
    internal void WriteStream(int number, byte[] data)
    {
        offsets[number] = position;
        Write(number + " 0 obj\n<< /Length " + data.Length + " >>\nstream\n");
        WriteBytes(data);
        Write("\nendstream\nendobj\n");
    }

    /// <summary>Keeps a page's content until it is flushed (Finish flushes what is left).</summary>
    internal void AddPending(PageContent content)
    {
        pending.Add(content);
    }

    /// <summary>Flushes the pages not yet written, then writes the cross-reference table and trailer.</summary>
    internal void Finish()
    {
        if (finished)
        {
            return;
        }
        foreach (PageContent content in pending)
        {
            content.Flush();
        }
        long start = position;
        StringBuilder xref = new StringBuilder("xref\n0 " + offsets.Count + "\n0000000000 65535 f \n");
        for (int i = 1; i < offsets.Count; i++)
        {
            // An object reserved but never written is marked free.
            xref.Append(offsets[i] < 0 ? "0000000000 65535 f \n" : offsets[i].ToString("D10") + " 00000 n \n");
        }
        xref.Append("trailer\n<< /Size " + offsets.Count + " /Root " + root + " 0 R >>\nstartxref\n" + start + "\n%%EOF\n");
        Write(xref.ToString());
        stream.Flush();
        finished = true;
    }

    /// <summary>Writes text one byte a character (Latin-1).</summary>
    internal void Write(string text)
    {
        WriteBytes(Encoding.GetEncoding(28591).GetBytes(text));
    }

    private void WriteBytes(byte[] data)
    {
        stream.Write(data, 0, data.Length);
        position += data.Length;
    }
}
