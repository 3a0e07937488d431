using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The font resources of a PDF file being written, one for each font (and each way it is
/// written: as a composite font of glyph indices, or as a simple font of single-byte codes); the
/// writer writes them after the pages (PdfWriter.WriteObjects).
/// </summary>
internal sealed class PdfObjectList : IEnumerable
{
    private readonly PdfWriter writer;
    private readonly List<RecordBase2> resources = new List<RecordBase2>();

    public PdfObjectList(PdfWriter writer)
    {
        this.writer = writer;
    }

    /// <summary>
    /// The resource of the font: a composite font (glyph indices, the font embedded, as a subset
    /// where subsetFonts) where composite is set, else a simple font of single-byte codes. Made on
    /// first use, with an object number of its own.
    /// </summary>
    public RecordBase2 GetFontResource(FontMetrics font, bool composite, bool subsetFonts)
    {
        foreach (RecordBase2 resource in resources)
        {
            if (resource.GetSource() == font && resource is RangeListWriter == composite)
            {
                return resource;
            }
        }
        RecordBase2 created;
        if (composite)
        {
            created = new RangeListWriter(writer.NextObjectNumber(), font);
            created.SetSubset(subsetFonts);
        }
        else
        {
            created = new SimpleFontRecord(writer.NextObjectNumber(), font);
        }
        resources.Add(created);
        return created;
    }

    public IEnumerator GetEnumerator()
    {
        return resources.GetEnumerator();
    }
}
