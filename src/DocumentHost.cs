using System;

/// <summary>
/// A workbook: its sheets, shared strings, cell formats and fonts, defined names and function
/// table, and the date system (aeal 1 for the 1904 system). It reads, evaluates, compiles and
/// prints its formulas.
/// </summary>
internal sealed partial class DocumentHost
{
    /// <summary>The shared strings.</summary>
    internal SymbolTable aeah = new SymbolTable();

    /// <summary>The cell formats and, through them, the fonts.</summary>
    internal CellFormats aeai = new CellFormats();

    /// <summary>1 when dates count from 1904, 0 when from 1900.</summary>
    internal int aeal;

    /// <summary>Non-zero when the workbook's structure is protected.</summary>
    internal int Protection;

    private readonly ItemRegistry functions = RangeTableFactory.BuildTable();

    private readonly TextMeasurer names;

    private readonly ItemList2 sheets;

    private ExpressionEvaluator evaluator;

    public DocumentHost()
    {
        names = new TextMeasurer(this, 0);
        sheets = new ItemList2(this);
    }

    /// <summary>The name new sheets take, followed by a number.</summary>
    public string DefaultItemName
    {
        get { return "Sheet"; }
    }

    /// <summary>The workbook's defined names.</summary>
    public TextMeasurer Measurer
    {
        get { return names; }
    }

    public ItemList2 Sheets
    {
        get { return sheets; }
    }

    public ItemRegistry Functions
    {
        get { return functions; }
    }

    private ExpressionEvaluator GetEvaluator()
    {
        bool date1904 = aeal != 0;
        if (evaluator == null || evaluator.Date1904 != date1904)
        {
            evaluator = new ExpressionEvaluator(sheets.GetObserver(), date1904);
            evaluator.NameResolver = index =>
            {
                HeaderFooterText name = names[index];
                return name == null || name.GetFormula() == null ? null : name.GetFormula().GetRoot();
            };
        }
        return evaluator;
    }

    /// <summary>
    /// Reads formula text (without '=') for the sheet with that id; text that is no formula gives
    /// null, or an exception when strict.
    /// </summary>
    public Formula aeba(string text, int sheet, bool strict)
    {
        FormulaNode root = new FormulaParser(this, sheet).Parse(text);
        if (root == null)
        {
            if (strict)
            {
                throw new FormatException(text);
            }
            return null;
        }
        return new Formula(root);
    }

    /// <summary>
    /// The tokens of formula for the cell at row and column (their size, then the tokens), with
    /// references of the token class given (0 reference, 1 value, 2 array).
    /// </summary>
    public RecordBuilder aeba(BiffVersion version, Formula formula, int row, int column, int sheet, int referenceClass)
    {
        return formula == null ? null : formula.Compile(version, this, row, column, referenceClass);
    }

    /// <summary>Evaluates formula as the cell at row and column of the sheet at that position.</summary>
    public EvalResult aeba(int sheetPosition, Formula formula, int row, int column, out object value)
    {
        value = null;
        if (formula == null)
        {
            return EvalResult.ValueError;
        }
        return GetEvaluator().Evaluate(sheetPosition, formula.GetRoot(), row, column, out value);
    }

    /// <summary>The formula as it is shown: '=' and its text.</summary>
    public object aeba(Formula formula, int row, int column, int sheet)
    {
        return formula == null ? null : "=" + formula.ToText(this, row, column);
    }
}
