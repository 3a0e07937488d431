/// <summary>
/// A visible signature: the signature field's widget shows the picture of the signature options,
/// placed over the element the options name, drawn in the widget's appearance (a form XObject).
/// </summary>
internal sealed class CroppedImage : SignatureField
{
    private readonly PageObject page;
    private readonly Matrix2D transform;
    private int appearance;

    public CroppedImage(int objectNumber, LayoutRect bounds, PageObject page, Matrix2D transform)
        : base(objectNumber, bounds)
    {
        this.page = page;
        this.transform = transform;
    }

    protected override void WriteAppearance(PdfWriter writer)
    {
        appearance = writer.NextObjectNumber();
        writer.WriteLine("/P " + page.GetObjectNumber() + " 0 R");
        writer.WriteLine("/AP << /N " + appearance + " 0 R >>");
    }

    /// <summary>
    /// The field, then its appearance: the picture drawn at the widget's size (PDF space, y
    /// upwards).
    /// </summary>
    public override void WriteTo(PdfWriter writer)
    {
        base.WriteTo(writer);
        ShapeBase2 shape = writer.GetOptions().Tuner().GetShape();
        double width = System.Math.Abs(Bounds.Width);
        double height = System.Math.Abs(Bounds.Height);
        PdfContentWriter content = new PdfContentWriter(writer, this);
        PaintArgs args = new PaintArgs();
        args.Document = shape.squ();
        args.Options = writer.GetOptions().Options();
        Matrix2D matrix = transform.Clone();
        matrix.Multiply(new Matrix2D(1d, 0d, 0d, -1d, 0d, height), true);
        shape.Render(content, args, shape.GetLayout().GetSize(), matrix);
        byte[] data = content.CloseAndGetBytes();
        writer.BeginObject(appearance);
        writer.BeginDictionary();
        writer.WriteLine("/Type /XObject");
        writer.WriteLine("/Subtype /Form");
        writer.WriteLine("/BBox [0 0 " + Number(width) + " " + Number(height) + "]");
        data = writer.EncryptStream(data);
        writer.WriteLine("/Length " + data.Length);
        content.WriteResourceDictionary(false);
        writer.EndDictionary();
        writer.BeginStream();
        writer.WriteBytes(data, false);
        writer.EndStream();
        writer.EndObject();
        content.RegisterResources();
    }
}
