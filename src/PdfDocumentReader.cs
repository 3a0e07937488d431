using System.Collections.Generic;
using System.IO;
using System.Linq;
using SautinSoft.Document;

/// <summary>
/// Reads a PDF into a document: each page is interpreted and laid out into a section of its own,
/// as flowing paragraphs and tables (RowLayout) or as text boxes and shapes where they stood
/// (LayoutInitializer), as the options say.
/// </summary>
internal sealed class PdfDocumentReader : DocumentReaderBase
{
    public DocumentModel ReadDocument(Stream input, ContentHandler handler)
    {
        MemoryStream data = new MemoryStream();
        input.CopyTo(data);
        DocumentModel document = new DocumentModel();
        PageSource source = new PageSource(data.ToArray());
        ReadPages(document, source, handler as RenderOptions ?? new RenderOptions());
        // The file's Info dictionary gives the document's title, author, subject and keywords.
        UglyToad.PdfPig.Content.DocumentInformation info = source.GetInformation();
        Dictionary<BuiltInDocumentProperty, string> properties = document.GetProperties().GetBuiltIn();
        properties[BuiltInDocumentProperty.Title] = info.Title ?? string.Empty;
        properties[BuiltInDocumentProperty.Author] = info.Author ?? string.Empty;
        properties[BuiltInDocumentProperty.Subject] = info.Subject ?? string.Empty;
        properties[BuiltInDocumentProperty.Keywords] = info.Keywords ?? string.Empty;
        return document;
    }

    /// <summary>Lays the pages of the PDF file at path out into the document; returns the sections added.</summary>
    public IEnumerable<TreeNode> ReadEntries(DocumentModel document, string path, ContentHandler handler)
    {
        int before = document.alqi().Count;
        ReadPages(document, new PageSource(File.ReadAllBytes(path)), handler as RenderOptions ?? new RenderOptions());
        return document.alqi().Skip(before).Cast<TreeNode>().ToList();
    }

    private static void ReadPages(DocumentModel document, PageSource source, RenderOptions options)
    {
        IList<int> pages = options.GetPages();
        if (pages == null)
            pages = Enumerable.Range(1, source.GetPageCount()).ToList();
        foreach (int page in pages)
        {
            if (page < 1 || page > source.GetPageCount())
                continue;
            LayoutBuilder builder = options.GetExactLayout() ? (LayoutBuilder)new LayoutInitializer(document, options) : new RowLayout(document, options);
            LayerPainter painter = new LayerPainter(builder, document, options);
            painter.BeginPage();
            builder.Bounds = source.GetBounds(page);
            builder.PageBounds = source.GetPageBounds(page);
            builder.PageSize = source.GetPageSize(page);
            builder.Rotation = source.GetRotation(page);
            builder.Initialize();

            // The clip starts as the page's visible area, in the page's own (unturned) space.
            painter.Prepare();
            ExportTarget target = painter.GetTarget();
            target.Path.AddRectangle(builder.PageBounds);
            target.Path.Flatten();
            target.Path.Transform(target.GetFlattenMatrix());
            painter.Render(LayerFactory.GetPage(source, page), source.GetHost(page).GetDictionary(ColorTables.gdf));
            builder.Build();
        }
    }
}
