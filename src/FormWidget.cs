/*
 * Writes one form field of a page as a PDF object that is both the field and its widget
 * annotation, placed on the rectangle given at construction. WriteTo picks the field type from the
 * document field behind the element: a check box becomes a button, a combo box a choice list, and
 * anything else, including no field at all, a text field.
 */
using System.Text;

/// <summary>
/// An interactive form field of a page made from a form field of the document: a check box
/// (button), a drop-down list (combo box choice) or a text box, with its value; its widget covers
/// the place the field was laid out in.
/// </summary>
internal sealed class FormWidget : PdfObjectBase
{
    private readonly ElementWrapper element;
    private readonly PageObject page;

    public FormWidget(int objectNumber, ElementWrapper element, LayoutRect bounds, PageObject page)
        : base(objectNumber, bounds)
    {
        this.element = element;
        this.page = page;
    }

    public override void WriteTo(PdfWriter writer)
    {
        PropertyHolderBase field = element.akrp();
        // The label names the field; without one the object number gives a unique fallback such as
        // Field12.
        string name = field != null && !string.IsNullOrEmpty(field.GetLabel()) ? field.GetLabel() : "Field" + GetObjectNumber();
        writer.BeginObject(GetObjectNumber());
        writer.BeginDictionary();
        writer.WriteLine("/Type /Annot");
        writer.WriteLine("/Subtype /Widget");
        // 4 is the print flag, so the field also appears when the page is printed.
        writer.WriteLine("/F 4");
        writer.WriteLine("/Rect " + FormatRectangle());
        writer.WriteLine("/P " + page.GetObjectNumber() + " 0 R");
        writer.WriteLine("/T " + writer.EncodeStringValue(name));
        if (field is CheckBoxProperties)
        {
            CheckBoxProperties box = (CheckBoxProperties)field;
            // V and AS take the same name so the shown appearance matches the value; an unset
            // check state falls back to the box's default.
            string state = box.GetChecked().GetValueOrDefault(box.GetDefault()) ? "/Yes" : "/Off";
            writer.WriteLine("/FT /Btn");
            writer.WriteLine("/V " + state);
            writer.WriteLine("/AS " + state);
            // The caption 4 is the check-mark glyph of ZapfDingbats, the font the appearance
            // string selects; size 0 lets the viewer fit the mark to the box.
            writer.WriteLine("/MK << /CA (4) >>");
            writer.WriteLine("/DA (/ZaDb 0 Tf 0 g)");
        }
        else if (field is ComboBoxProperties)
        {
            ComboBoxProperties list = (ComboBoxProperties)field;
            StringBuilder options = new StringBuilder("/Opt [");
            foreach (string item in list.ajit())
            {
                options.Append(writer.EncodeStringValue(item)).Append(' ');
            }
            options.Append(']');
            writer.WriteLine("/FT /Ch");
            // 131072 sets bit 18 of the field flags, which makes the choice field a drop-down
            // combo box.
            writer.WriteLine("/Ff 131072");
            writer.WriteLine(options.ToString());
            writer.WriteLine("/V " + writer.EncodeStringValue(list.GetSelectedText() ?? string.Empty));
            writer.WriteLine("/DA (/Helv 0 Tf 0 g)");
        }
        else
        {
            object value = field != null ? field.GetDisplayValue() : null;
            writer.WriteLine("/FT /Tx");
            writer.WriteLine("/V " + writer.EncodeStringValue(value != null ? value.ToString() : string.Empty));
            // MaxLen is written only for a positive limit, so 0 means no limit.
            if (field is CommentInfo && ((CommentInfo)field).GetMaxLength() > 0)
            {
                writer.WriteLine("/MaxLen " + ((CommentInfo)field).GetMaxLength());
            }
            writer.WriteLine("/DA (/Helv 0 Tf 0 g)");
        }
        writer.EndDictionary();
        writer.EndObject();
    }
}
