/// <summary>
/// A page of a PDF file being written: the laid-out page drawn into its content stream (PDF space:
/// y upwards from the bottom edge), its page dictionary with the resources the content uses, and
/// the annotations and form fields made on it.
/// </summary>
internal sealed class PageObject : GraphicsState
{
    private readonly XmlElement2 page;

    public PageObject(int objectNumber, XmlElement2 page) : base(objectNumber)
    {
        this.page = page;
    }

    /// <summary>The page's height (points), which PDF's upward y is measured against.</summary>
    public double GetHeight()
    {
        return page.GetBounds().Height;
    }

    public override void WriteTo(PdfWriter writer)
    {
        PdfContentWriter content = new PdfContentWriter(writer, this);
        PaintArgs args = new PaintArgs();
        args.Document = page.GetRoot() as DocumentModel;
        args.Options = writer.GetOptions() != null ? writer.GetOptions().Options() : new BuildOptions();
        args.Page = page;
        LayoutRect bounds = page.GetBounds();
        page.Paint(content, args, new Matrix2D(1d, 0d, 0d, -1d, 0d, bounds.Height));
        byte[] data = content.CloseAndGetBytes();
        int contents = writer.NextObjectNumber();
        writer.BeginObject(GetObjectNumber());
        writer.BeginDictionary();
        writer.WriteLine("/Type /Page");
        writer.WriteLine("/Parent 2 0 R");
        writer.WriteLine("/MediaBox [0 0 " + Number(bounds.Width) + " " + Number(bounds.Height) + "]");
        writer.WriteLine("/Contents " + contents + " 0 R");
        content.WriteResourceDictionary(true);
        content.WriteAnnotations();
        writer.EndDictionary();
        writer.EndObject();
        writer.WriteStreamObject(contents, data);
        content.RegisterResources();
    }
}
