/// <summary>
/// A check box, drop-down or text form field laid out as a control: a box as high as the text
/// holding the field's value (the check mark, the selected item or the text). The PDF writer turns
/// the element into an interactive field.
/// </summary>
internal sealed class FormFieldNode : IListItem
{
    private readonly PropertyHolderBase field;

    public FormFieldNode(ContainerNodeBase line, PropertyHolderBase field)
        : base(line, field.GetOwner().GetFormatting(), 0)
    {
        this.field = field;
    }

    public override TreeNode Source()
    {
        return field.GetOwner();
    }

    /// <summary>
    /// The text the control shows.
    /// </summary>
    private string GetText()
    {
        if (field is CheckBoxProperties)
        {
            CheckBoxProperties box = (CheckBoxProperties)field;
            return box.GetChecked().GetValueOrDefault(box.GetDefault()) ? "X" : " ";
        }
        object value = field.GetDisplayValue();
        return value != null ? value.ToString() : string.Empty;
    }

    /// <summary>
    /// A check box is a square of the font's size; another field is as wide as its text (at least
    /// a square), plus a little room on each side.
    /// </summary>
    public override ArrangeResult Arrange(ArrangeContext context)
    {
        BindingHelper metrics = GetMetrics();
        double width = metrics.FontSize;
        if (!(field is CheckBoxProperties) && metrics.Font != null)
        {
            double text = 0d;
            foreach (char character in GetText())
            {
                text += metrics.Font.GetCharacterWidth(character) * metrics.FontSize / 1000d;
            }
            width = System.Math.Max(width, text + 2d * Padding);
        }
        double left = GetStart();
        SetBounds(new LayoutRect(left, -metrics.Ascent, width, metrics.Ascent - metrics.Descent));
        if (!context.UnlimitedWidth && left + width > GetAvailableWidth())
        {
            return ArrangeResult.Overflow;
        }
        return ArrangeResult.Continue;
    }

    /// <summary>Room between the box and its text.</summary>
    private const double Padding = 1.5d;

    /// <summary>
    /// Draws the box and its text between the element's start and end, so that a writer that
    /// makes fields of form elements gets the field's place.
    /// </summary>
    public override void Paint(Canvas canvas, PaintArgs args, Matrix2D transform)
    {
        LayoutRect bounds = GetBounds();
        double baseline = GetBaseline();
        LayoutRect box = new LayoutRect(bounds.Left, baseline + bounds.Top, bounds.Width, bounds.Height);
        canvas.Emit(Source());
        BorderStyle pen = new BorderStyle(Color2.Black);
        canvas.Emit(new Point3[]
        {
            new Point3(box.Left, box.Top), new Point3(box.GetRight(), box.Top),
            new Point3(box.GetRight(), box.GetBottom()), new Point3(box.Left, box.GetBottom()),
            new Point3(box.Left, box.Top)
        }, pen, null, transform);
        BindingHelper metrics = GetMetrics();
        if (metrics.Font != null)
        {
            double x = box.Left + Padding;
            foreach (char character in GetText())
            {
                double advance = metrics.Font.GetCharacterWidth(character) * metrics.FontSize / 1000d;
                canvas.Emit(character, GetFormatting(), metrics, new LayoutRect(x, baseline, advance, bounds.Height), transform);
                x += advance;
            }
        }
        canvas.Emit(box, transform);
    }
}
