using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

/// <summary>
/// Writes a document as UTF-8 XML in reading order: a document element holding a page element
/// for each section, and in it the paragraphs (their text) and the tables, each table's rows and
/// their cells (with the cell's rowspan and colspan), a cell holding its own paragraphs and tables.
/// </summary>
internal sealed class XmlDocumentWriter : DocumentWriterBase
{
    public void WriteDocument(DocumentModel document, Stream output, ExportOptions options)
    {
        XmlWriterSettings settings = new XmlWriterSettings();
        settings.Encoding = new UTF8Encoding(false);
        settings.Indent = true;
        // The caller's stream stays open.
        settings.CloseOutput = false;
        using (XmlWriter writer = XmlWriter.Create(output, settings))
        {
            writer.WriteStartDocument();
            writer.WriteStartElement("document");
            foreach (NodeGroup section in document.alqi())
            {
                writer.WriteStartElement("page");
                WriteBlocks(writer, section.GetChildren());
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteEndDocument();
        }
    }

    private static void WriteBlocks(XmlWriter writer, GroupList blocks)
    {
        foreach (ChainNode node in blocks)
        {
            if (node is ElementGroup)
            {
                ElementGroup paragraph = (ElementGroup)node;
                StringBuilder text = new StringBuilder();
                if (paragraph.GetListLabel() != null)
                    AppendText(text, paragraph.GetListLabel().GetFormatters());
                AppendText(text, paragraph.GetInlines());
                writer.WriteElementString("paragraph", text.ToString());
            }
            else if (node is TableElement2)
            {
                WriteTable(writer, (TableElement2)node);
            }
            else if (node is ContentRunBuilder)
            {
                WriteBlocks(writer, ((ContentRunBuilder)node).wec());
            }
        }
    }

    /// <summary>
    /// Writes the table's rows and each cell once, in the row where it starts: the cells that
    /// continue a row span in the rows below are left out, as the HTML writer does.
    /// </summary>
    private static void WriteTable(XmlWriter writer, TableElement2 table)
    {
        writer.WriteStartElement("table");
        Dictionary<int, int> rowSpanUntil = new Dictionary<int, int>();
        for (int rowIndex = 0; rowIndex < table.altn().Count; rowIndex++)
        {
            CellElement row = table.altn()[rowIndex];
            writer.WriteStartElement("row");
            int column = row.aivz().ajqd();
            foreach (Cell5 cell in row.oir())
            {
                int until;
                if (!rowSpanUntil.TryGetValue(column, out until) || until <= rowIndex)
                {
                    rowSpanUntil[column] = rowIndex + cell.RowSpan;
                    writer.WriteStartElement("cell");
                    writer.WriteAttributeString("rowspan", XmlConvert.ToString(cell.RowSpan));
                    writer.WriteAttributeString("colspan", XmlConvert.ToString(cell.ColumnSpan));
                    WriteBlocks(writer, cell.GetChildren());
                    writer.WriteEndElement();
                }
                column += cell.ColumnSpan;
            }
            writer.WriteEndElement();
        }
        writer.WriteEndElement();
    }

    /// <summary>
    /// The text of runs: line breaks and tabs as characters, links and fields by their contents.
    /// Characters that XML cannot hold (control characters, lone surrogates) are left out.
    /// </summary>
    private static void AppendText(StringBuilder text, ChildElementCollection inlines)
    {
        foreach (ContainerNode2 node in inlines)
        {
            if (node is Area)
            {
                string run = ((Area)node).GetText();
                for (int i = 0; i < run.Length; i++)
                {
                    if (XmlConvert.IsXmlChar(run[i]))
                        text.Append(run[i]);
                    else if (i + 1 < run.Length && XmlConvert.IsXmlSurrogatePair(run[i + 1], run[i]))
                        text.Append(run, i++, 2);
                }
            }
            else if (node is FrameElement)
            {
                FrameElement element = (FrameElement)node;
                if (element.GetBreakKind() == BreakKind2.LineBreak)
                    text.Append('\n');
                else if (element.GetBreakKind() == BreakKind2.Tab || element.GetKind() == ElementKind2.PositionalTab)
                    text.Append('\t');
            }
            else if (node is ElementWrapper)
            {
                AppendText(text, ((ElementWrapper)node).GetResult());
            }
            else if (node is Comment)
            {
                AppendText(text, ((Comment)node).aiot());
            }
        }
    }
}
