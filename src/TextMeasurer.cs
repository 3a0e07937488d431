using System;
using System.Collections.Generic;

/// <summary>
/// A table of defined names: the workbook's (names of the whole workbook and names local to a
/// sheet) or a sheet's own built-in names. Names are found by text within a sheet (a sheet's own
/// name first, then the workbook's) and numbered from 1 in the table.
/// </summary>
internal sealed class TextMeasurer
{
    private readonly DocumentHost host;

    private readonly int scope;

    private readonly List<HeaderFooterText> names = new List<HeaderFooterText>();

    /// <summary>
    /// A table of host; scope is the sheet id that built-in names added to it belong to (0 for
    /// the workbook).
    /// </summary>
    public TextMeasurer(DocumentHost host, int scope)
    {
        this.host = host;
        this.scope = scope;
    }

    internal DocumentHost GetHost()
    {
        return host;
    }

    public int Count
    {
        get { return names.Count; }
    }

    /// <summary>The name at index (from 1), or null.</summary>
    public HeaderFooterText this[int index]
    {
        get { return index >= 1 && index <= names.Count ? names[index - 1] : null; }
    }

    /// <summary>Adds a name of the user's, local to sheet (0 for the workbook).</summary>
    public HeaderFooterText Add(string name, int sheet, string formula)
    {
        HeaderFooterText entry = new HeaderFooterText(this, name, -1, sheet);
        entry.Formula = formula;
        names.Add(entry);
        return entry;
    }

    /// <summary>Adds built-in name code (6 Print_Area, 7 Print_Titles, ...) with its formula.</summary>
    public HeaderFooterText AddBuiltIn(int code, string formula)
    {
        HeaderFooterText entry = new HeaderFooterText(this, null, code, scope);
        entry.Formula = formula;
        if (entry.GetFormula() == null)
        {
            return null;
        }
        names.Add(entry);
        return entry;
    }

    internal void Remove(HeaderFooterText entry)
    {
        names.Remove(entry);
    }

    /// <summary>The name of that text (without regard to case), or null.</summary>
    public HeaderFooterText Find(string name)
    {
        int index = MeasureText(name, scope);
        return this[index];
    }

    /// <summary>
    /// The index of the name text seen from sheet: a name local to that sheet first, then one of
    /// the workbook's; -1 when there is none.
    /// </summary>
    public int MeasureText(string name, int sheet)
    {
        int global = -1;
        for (int i = 0; i < names.Count; i++)
        {
            if (string.Equals(names[i].GetName(), name, StringComparison.OrdinalIgnoreCase))
            {
                if (names[i].GetScope() == sheet)
                {
                    return i + 1;
                }
                if (names[i].GetScope() == 0 && global < 0)
                {
                    global = i + 1;
                }
            }
        }
        return global;
    }

    /// <summary>The id of the sheet name index belongs to (0 for the workbook), or -1.</summary>
    public int MeasureHeight(int index)
    {
        HeaderFooterText entry = this[index];
        return entry == null ? -1 : entry.GetScope();
    }

    /// <summary>The text of name index, or empty text.</summary>
    public string GetFormattedText(int index)
    {
        HeaderFooterText entry = this[index];
        return entry == null ? string.Empty : entry.GetName();
    }

    /// <summary>
    /// The number (from 1) of the NAME record that name index is written as: the workbook's names
    /// come first, then each sheet's in sheet order, as WriteEntry is called. -1 when there is no
    /// such name.
    /// </summary>
    public int MeasureWidth(int index)
    {
        HeaderFooterText entry = this[index];
        if (entry == null)
        {
            return -1;
        }
        int number = 1;
        foreach (HeaderFooterText other in names)
        {
            if (other != entry && Before(other, entry))
            {
                number++;
            }
        }
        return number;
    }

    private bool Before(HeaderFooterText a, HeaderFooterText b)
    {
        int aOrder = Order(a.GetScope());
        int bOrder = Order(b.GetScope());
        return aOrder < bOrder || aOrder == bOrder && names.IndexOf(a) < names.IndexOf(b);
    }

    private int Order(int sheet)
    {
        if (sheet == 0)
        {
            return 0;
        }
        Cell2 owner = host.Sheets.FindById(sheet);
        return owner == null ? int.MaxValue : owner.GetPosition();
    }

    /// <summary>The NAME records of the names that belong to sheet (0: the workbook's).</summary>
    public void WriteEntry(RecordWriter writer, BiffVersion version, int sheet)
    {
        Cell2 owner = sheet == 0 ? null : host.Sheets.FindById(sheet);
        foreach (HeaderFooterText entry in names)
        {
            if (entry.GetScope() == sheet)
            {
                entry.Write(writer, version, owner == null ? 0 : owner.GetPosition());
            }
        }
    }
}
