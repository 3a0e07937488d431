/*
 * Writes one PDF dictionary object for a comment, wrapped in the writer's object and dictionary
 * markers. It emits a fixed run of table strings, adds one extra line when the writer's options
 * are enabled, and writes a rectangle built from the stored bounds. It then writes either a
 * reference to a page object chosen by the comment's page number, or, for a non-local comment,
 * lines carrying the comment text encoded by the writer.
 */
using System;

internal sealed class ImageInfoReport : PdfObjectBase
{
    private Comment comment;

    public ImageInfoReport(int objectNumber, LayoutRect bounds, Comment comment) : base(objectNumber, bounds)
    {
        this.comment = comment;
    }

    public override void WriteTo(PdfWriter writer)
    {
        writer.BeginObject(GetObjectNumber());
        writer.BeginDictionary();
        writer.WriteLine(StringTable.GetString2(1268129893));
        writer.WriteLine(StringTable.GetString2(1268130521));
        bool tagged = writer.GetOptions().IsEnabled();
        if (tagged) {
            writer.WriteLine(StringTable.GetString2(1268129801));
        }

        // The coordinates go in left, bottom, right, top order, and each is formatted by
        // FormatLongReal.
        writer.WriteLine(string.Format(StringTable.GetString2(1268129798), PdfWriter.FormatLongReal(Bounds.Left), PdfWriter.FormatLongReal(Bounds.GetBottom()), PdfWriter.FormatLongReal(Bounds.GetRight()), PdfWriter.FormatLongReal(Bounds.Top)));
        writer.WriteLine(StringTable.GetString2(1268130508));
        writer.WriteLine(StringTable.GetString2(1268130495));
        writer.WriteLine(StringTable.GetString2(1268130465));
        writer.WriteLine(StringTable.GetString2(1268131819));
        writer.WriteLine(StringTable.GetString2(1268130460));
        bool isPageReference = comment.IsLocal();
        if (isPageReference) {
            // If no page objects have been registered, the local case writes no page reference at
            // all.
            bool hasPages = writer.GetPageObjects().Count > 0;
            if (hasPages) {
                // Clamps the page number into 1..Count, so 0 or a negative number selects the
                // first page, and 7 with 3 pages selects the third; index - 1 converts it to the
                // zero-based list position.
                int index = Math.Min(writer.GetPageObjects().Count, Math.Max(1, comment.PageNumber));
                writer.WriteLine(StringTable.GetString2(1268130436) + writer.GetPageObjects()[index - 1].ToString() + StringTable.GetString2(1268130421));
            }
        }
        else {
            writer.WriteLine(StringTable.GetString2(1268130391));
            writer.WriteLine(StringTable.GetString2(1268130371));
            writer.WriteLine(string.Format(StringTable.GetString2(1268130355), (object)writer.EncodeStringValue(comment.GetText())));
            writer.WriteLine(StringTable.GetString2(1268131819));
        }

        writer.EndDictionary();
        writer.EndObject();
    }
}
