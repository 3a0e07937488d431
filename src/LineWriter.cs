using System.Text;

/// <summary>
/// Writes a laid-out line into a paragraph's (or a link's) inlines: characters of one format go
/// into one run, a new format starts a new run, tabs and inlines go in between.
/// </summary>
internal sealed class LineWriter
{
    private readonly DocumentModel document;
    private readonly ChildElementCollection inlines;
    private readonly bool keepSpacing;
    private readonly StringBuilder text = new StringBuilder();
    private CharacterFormatting format;

    /// <summary>
    /// keepSpacing keeps the character spacing the line was measured with; without it runs carry
    /// no spacing of their own.
    /// </summary>
    public LineWriter(DocumentModel document, ChildElementCollection inlines, bool keepSpacing)
    {
        this.document = document;
        this.inlines = inlines;
        this.keepSpacing = keepSpacing;
    }

    /// <summary>Writes count spaces in the format.</summary>
    public void tln(int count, CharacterFormatting format)
    {
        Append(new string(' ', count), format);
    }

    /// <summary>Writes one character in the format, spacing added to the format's own.</summary>
    public void tln(char character, CharacterFormatting format, double spacing)
    {
        CharacterFormatting own = format.imv();
        if (keepSpacing)
            own.iml = own.iml.GetValueOrDefault() + spacing;
        Append(character.ToString(), own);
    }

    /// <summary>Writes a tab, or another break, in the format.</summary>
    public void tln(BreakKind2 kind, CharacterFormatting format)
    {
        tlo();
        FrameElement element = new FrameElement(document, kind);
        element.adzv(ToSettings(format));
        inlines.Add(element);
    }

    /// <summary>Writes an inline made elsewhere (a link with its own runs).</summary>
    public void tln(ContainerNode2 node)
    {
        tlo();
        inlines.Add(node);
    }

    /// <summary>Joins neighbouring runs of the same format into one.</summary>
    public void tln()
    {
        tlo();
        for (int i = inlines.Count - 1; i > 0; i--)
        {
            Area run = inlines[i] as Area;
            Area previous = inlines[i - 1] as Area;
            if (run != null && previous != null && Equals(run.GetFormatting().GetFormatting(), previous.GetFormatting().GetFormatting()))
            {
                previous.SetText(previous.GetText() + run.GetText());
                inlines.RemoveAt(i);
            }
        }
    }

    /// <summary>Ends the pending run.</summary>
    public void tlo()
    {
        if (text.Length == 0)
            return;
        Area run = new Area(document, text.ToString());
        run.SetSettings(ToSettings(format));
        inlines.Add(run);
        text.Clear();
        format = null;
    }

    private void Append(string value, CharacterFormatting value2)
    {
        CharacterFormatting candidate = keepSpacing ? value2.imv() : WithoutSpacing(value2);
        if (format != null && !Equals(format, candidate))
            tlo();
        if (format == null)
            format = candidate;
        text.Append(value);
    }

    private static CharacterFormatting WithoutSpacing(CharacterFormatting value)
    {
        CharacterFormatting own = value.imv();
        own.iml = 0d;
        return own;
    }

    private static ViewSettings ToSettings(CharacterFormatting value)
    {
        ViewSettings settings = new ViewSettings();
        settings.SetFormatting(value.imv());
        return settings;
    }
}
