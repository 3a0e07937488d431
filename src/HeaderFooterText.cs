/// <summary>
/// A defined name (a NAME record): its text, or a built-in name's code (6 Print_Area, 7
/// Print_Titles, ...), the sheet it belongs to (0 for the whole workbook) and the formula it
/// stands for.
/// </summary>
internal sealed class HeaderFooterText
{
    private static readonly string[] BuiltInNames =
    {
        "Consolidate_Area", "Auto_Open", "Auto_Close", "Extract", "Database", "Criteria", "Print_Area",
        "Print_Titles", "Recorder", "Data_Form", "Auto_Activate", "Auto_Deactivate", "Sheet_Title",
        "_FilterDatabase",
    };

    private readonly TextMeasurer table;

    private readonly string name;

    private readonly int builtIn;

    private readonly int scope;

    private Formula formula;

    internal HeaderFooterText(TextMeasurer table, string name, int builtIn, int scope)
    {
        this.table = table;
        this.name = name;
        this.builtIn = builtIn;
        this.scope = scope;
    }

    /// <summary>The name; a built-in name gives its standard text.</summary>
    public string GetName()
    {
        if (builtIn >= 0)
        {
            return builtIn < BuiltInNames.Length ? BuiltInNames[builtIn] : string.Empty;
        }
        return name;
    }

    /// <summary>The built-in code, or -1 for a name of the user's.</summary>
    public int GetBuiltIn()
    {
        return builtIn;
    }

    /// <summary>The id of the sheet the name belongs to, or 0 for the workbook.</summary>
    public int GetScope()
    {
        return scope;
    }

    internal Formula GetFormula()
    {
        return formula;
    }

    /// <summary>
    /// The formula as text, with its leading '='. Setting text that does not parse as a formula
    /// clears it.
    /// </summary>
    public string Formula
    {
        get { return formula == null ? string.Empty : "=" + formula.ToText(table.GetHost(), 0, 0); }
        set
        {
            string text = value ?? string.Empty;
            if (text.StartsWith("="))
            {
                text = text.Substring(1);
            }
            formula = table.GetHost().aeba(text, scope, false);
        }
    }

    /// <summary>Removes the name from its table.</summary>
    public void Delete()
    {
        table.Remove(this);
    }

    /// <summary>
    /// The NAME record (0x18): option flags (bit 5 built-in), the name's length and the formula's
    /// token size, the 1-based sheet position for a sheet's name, then the name (a built-in's as
    /// its one-character code) and the formula tokens.
    /// </summary>
    internal void Write(RecordWriter writer, BiffVersion version, int sheetPosition)
    {
        DocumentHost host = table.GetHost();
        RecordBuilder tokens = formula == null ? null : formula.Compile(version, host, 0, 0, 0);
        int tokenBytes = tokens == null ? 0 : (int)tokens.aehq() - 2;
        string text = builtIn >= 0 ? ((char)builtIn).ToString() : name;
        bool biff5 = version == BiffVersion.Biff5;
        int body = 14 + (biff5 ? text.Length : 1 + text.Length * 2) + tokenBytes;
        RecordBuilder record = writer.hrl((uint)(4 + body));
        record.aehp(0x18, body);
        record.aehq(builtIn >= 0 ? 0x20 : 0);
        record.aehp((byte)0);
        record.aehp((byte)text.Length);
        record.aehq(tokenBytes);
        record.aehq(biff5 ? sheetPosition : 0);
        record.aehq(sheetPosition);
        record.aehp(0);
        if (biff5)
        {
            record.alvz(text);
        }
        else
        {
            record.aehp((byte)1);
            record.aehq(text);
        }
        for (int i = 2; i < tokenBytes + 2; i++)
        {
            record.aehp(tokens.alwo(i));
        }
        writer.ahmm(record);
    }
}
