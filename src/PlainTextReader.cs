using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Reads plain text into the document model: each line (ended by CR, LF or CR LF) becomes a
/// paragraph, tabs become tab characters, and every run takes the reader's character format.
/// </summary>
internal sealed class PlainTextReader : DocumentReaderBase
{
    private readonly ViewSettings format;

    public PlainTextReader()
        : this(null)
    {
    }

    /// <summary>A reader whose runs take copies of the given character format (none: the default).</summary>
    public PlainTextReader(ViewSettings format)
    {
        this.format = format;
    }

    /// <summary>A new document of one section holding the text's paragraphs.</summary>
    public DocumentModel ReadDocument(Stream input, ContentHandler handler)
    {
        DefaultParseOptions options = handler as DefaultParseOptions ?? new DefaultParseOptions();
        string text;
        using (StreamReader reader = new StreamReader(input, options.GetEncoding(), true))
        {
            text = reader.ReadToEnd();
        }
        DocumentModel document = new DocumentModel();
        NodeGroup section = new NodeGroup(document);
        document.alqi().Add(section);
        foreach (TreeNode paragraph in ReadEntries(document, text, handler))
            section.GetChildren().Add((ChainNode)paragraph);
        return document;
    }

    /// <summary>The paragraphs of the text, made for the document but not yet placed in it.</summary>
    public IEnumerable<TreeNode> ReadEntries(DocumentModel document, string text, ContentHandler handler)
    {
        List<TreeNode> paragraphs = new List<TreeNode>();
        ElementGroup paragraph = new ElementGroup(document);
        StringBuilder run = new StringBuilder();
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (c == '\r' || c == '\n')
            {
                AddRun(document, paragraph, run);
                paragraphs.Add(paragraph);
                paragraph = new ElementGroup(document);
                if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                    i++;
            }
            else if (c == '\t')
            {
                AddRun(document, paragraph, run);
                FrameElement tab = new FrameElement(document, BreakKind2.Tab);
                if (format != null)
                    tab.adzv(format.alcc());
                paragraph.GetInlines().Add(tab);
            }
            else
            {
                run.Append(c);
            }
        }
        AddRun(document, paragraph, run);
        paragraphs.Add(paragraph);
        return paragraphs;
    }

    private void AddRun(DocumentModel document, ElementGroup paragraph, StringBuilder run)
    {
        if (run.Length == 0)
            return;
        Area area = new Area(document, run.ToString());
        if (format != null)
            area.SetSettings(format.alcc());
        paragraph.GetInlines().Add(area);
        run.Length = 0;
    }
}
