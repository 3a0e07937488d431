/*
 * Evaluates a formula tree to one value. Evaluate counts nesting depth, then calls afws, which
 * runs EvaluateNode and then reduces and converts the raw result to the argument kind the caller
 * asked for. EvaluateNode handles each node type itself, except function nodes: it hands those to
 * WorksheetFunctions, which is built with a reference back to this evaluator. Binary operators get
 * their operands through Operands, which evaluates the left side before the right. References
 * become ArgumentRange objects over the shared cells index. The depth counter is the only state
 * that changes during evaluation, and only Evaluate changes it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Evaluates formula trees (as InstructionDecoder builds them) against the workbook's cells,
/// reached through an IRangeIndex: sheets by 1-based position, cells by 0-based row and column.
/// Operators follow the spreadsheet rules (numbers, text, logicals, references); function nodes
/// go to WorksheetFunctions. Errors travel as the EvalResult status, values as boxed double,
/// string, bool, null (blank) or ArgumentRange (a reference).
/// </summary>
internal sealed class ExpressionEvaluator
{
    /// <summary>
    /// Formula evaluations nested deeper than this (a formula reading a cell whose formula reads
    /// another, ...) are taken for a circular reference.
    /// </summary>
    private const int MaxDepth = 64;

    /// <summary>
    /// The index handed to every ArgumentRange this evaluator builds, and asked to resolve 3d sheet
    /// spans.
    /// </summary>
    private readonly IRangeIndex cells;

    /// <summary>
    /// Passed to DocumentHelpers.DateToSerial wherever a DateTime becomes a number, so one date can
    /// give different serials under the two date systems.
    /// </summary>
    private readonly bool date1904;

    private readonly WorksheetFunctions functions;

    /// <summary>
    /// How many Evaluate calls are open at once; name lookups and the recursion inside EvaluateNode
    /// do not change it.
    /// </summary>
    private int depth;

    public ExpressionEvaluator(IRangeIndex cells, bool date1904)
    {
        this.cells = cells;
        this.date1904 = date1904;
        functions = new WorksheetFunctions(this);
    }

    public bool Date1904
    {
        get { return date1904; }
    }

    /// <summary>
    /// The formula of a defined name, by its 1-based index; a name it does not know (or no
    /// resolver at all) evaluates to #NAME?.
    /// </summary>
    public Func<int, FormulaNode> NameResolver { get; set; }

    /// <summary>
    /// Evaluates a cell's formula to one value, as the cell at row and column of the sheet holds it.
    /// </summary>
    public EvalResult Evaluate(int sheet, FormulaNode formula, int row, int column, out object value)
    {
        // Cleared first, so every early return leaves a blank value.
        value = null;
        if (formula == null)
        {
            return EvalResult.ValueError;
        }
        // With MaxDepth at 64, the call made while 64 are already open returns #VALUE! without
        // evaluating anything.
        if (depth >= MaxDepth)
        {
            return EvalResult.ValueError;
        }
        depth++;
        // The finally keeps depth balanced when evaluation throws, so one failed formula does not
        // lower the limit for later ones.
        try
        {
            // Value kind reduces a reference to one cell's value but converts it no further.
            return afws(sheet, formula, row, column, out value, ArgumentKind.Value);
        }
        finally
        {
            depth--;
        }
    }

    /// <summary>
    /// Evaluates node and converts the result to kind. A reference wanted as a value is read: one
    /// cell directly, a one-column or one-row area at the formula's own row or column.
    /// </summary>
    public EvalResult afws(int sheet, FormulaNode node, int row, int column, out object value, ArgumentKind kind)
    {
        // The raw result may be an ArgumentRange (from reference, intersection or union nodes);
        // everything after this step reduces or converts it.
        EvalResult status = EvaluateNode(sheet, node, row, column, out value);
        if (status != EvalResult.Success)
        {
            value = null;
            return status;
        }
        ArgumentRange range = value as ArgumentRange;
        // Any and Reference keep the whole range for callers that work on areas; every other kind
        // first reduces it to one cell, chosen by the formula's own position.
        if (range != null && kind != ArgumentKind.Any && kind != ArgumentKind.Reference)
        {
            status = Dereference(range, row, column, out value);
            if (status != EvalResult.Success)
            {
                value = null;
                return status;
            }
        }
        // After Dereference the value is no longer a range, so the single-cell check in the other
        // overload does not apply.
        return afws(ref value, kind);
    }

    /// <summary>
    /// Converts value to kind in place. Number: blank stays blank, logicals are 1 or 0, text is
    /// parsed as a number or a date; Text: blank is empty text, numbers take up to 15 digits,
    /// logicals TRUE and FALSE; Logical: blank is false, numbers are true when not 0, text TRUE or
    /// FALSE. A reference wanted as a value must be a single cell.
    /// </summary>
    public EvalResult afws(ref object value, ArgumentKind kind)
    {
        // These kinds return the value untouched, ranges included.
        if (kind == ArgumentKind.Any || kind == ArgumentKind.Reference)
        {
            return EvalResult.Success;
        }
        ArgumentRange range = value as ArgumentRange;
        if (range != null)
        {
            // xyu(), xys() and xyt() must each return 1; anything larger gives #VALUE!.
            if (range.xyu() != 1 || range.xys() != 1 || range.xyt() != 1)
            {
                return EvalResult.ValueError;
            }
            EvalResult status = range.xys(0, 0, 0, out value);
            if (status != EvalResult.Success)
            {
                return status;
            }
        }
        // Dates become serial numbers before the switch, so the Text kind gives the serial's
        // digits rather than a date string, and the Logical kind gives true for any nonzero
        // serial.
        if (value is DateTime)
        {
            value = DocumentHelpers.DateToSerial((DateTime)value, date1904);
        }
        switch (kind)
        {
            case ArgumentKind.Number:
                return ToNumber(ref value);
            case ArgumentKind.Text:
                value = ToText(value);
                return EvalResult.Success;
            case ArgumentKind.Logical:
                return ToLogical(ref value);
            default:
                return EvalResult.Success;
        }
    }

    /// <summary>
    /// The number a value holds, for aggregates: numbers and dates as double, anything else (text,
    /// logicals, blank) as null.
    /// </summary>
    public object afws(object value)
    {
        // Binds the instance's date system to the static conversion.
        return afws(value, date1904);
    }

    public bool amfs(object value)
    {
        return amfq(value, date1904);
    }

    /// <summary>
    /// Compares two values the way lookups and criteria do: numbers before text before logicals,
    /// text without regard to case, a blank as 0, empty text or false to match the other side.
    /// Returns -1, 0 or 1.
    /// </summary>
    public int afws(object left, object right)
    {
        // Numbers of any type and dates become double; text, logicals and blank stay as they were,
        // because afws returns null for them.
        left = afws(left) ?? left;
        right = afws(right) ?? right;
        // A blank takes the other side's empty form. Blank against "abc" compares "" with "abc" as
        // text and returns -1. Blank against blank becomes 0.0 against 0.0 and returns 0.
        if (left == null)
        {
            left = Blank(right);
        }
        if (right == null)
        {
            right = Blank(left);
        }
        // Rank 0 is numbers, 1 is text and 2 is logicals. So 5 against "a" gives -1, and "z"
        // against FALSE gives -1, whatever the contents.
        int leftRank = Rank(left);
        int rightRank = Rank(right);
        if (leftRank != rightRank)
        {
            return leftRank < rightRank ? -1 : 1;
        }
        switch (leftRank)
        {
            case 0:
                // Math.Sign narrows the result to -1, 0 or 1, since string.Compare may return any
                // magnitude.
                return Math.Sign(Convert.ToDouble(left).CompareTo(Convert.ToDouble(right)));
            case 1:
                return Math.Sign(string.Compare((string)left, (string)right, StringComparison.CurrentCultureIgnoreCase));
            default:
                // false sorts before true.
                return Math.Sign(((bool)left).CompareTo((bool)right));
        }
    }

    public static bool amfq(object value, bool date1904)
    {
        return afws(value, date1904) != null;
    }

    /// <summary>
    /// Convert.GetTypeCode(null) is TypeCode.Empty, so blank falls to the default branch, as do
    /// strings, bools and chars.
    /// </summary>
    public static object afws(object value, bool date1904)
    {
        if (value is DateTime)
        {
            return DocumentHelpers.DateToSerial((DateTime)value, date1904);
        }
        switch (Convert.GetTypeCode(value))
        {
            case TypeCode.SByte:
            case TypeCode.Byte:
            case TypeCode.Int16:
            case TypeCode.UInt16:
            case TypeCode.Int32:
            case TypeCode.UInt32:
            case TypeCode.Int64:
            case TypeCode.UInt64:
            case TypeCode.Single:
            case TypeCode.Double:
            case TypeCode.Decimal:
                return Convert.ToDouble(value);
            default:
                return null;
        }
    }

    public static bool amfr(object value)
    {
        return value is bool;
    }

    /// <summary>True for a blank value.</summary>
    public static bool afwt(object value)
    {
        return value == null;
    }

    public static bool afwu(object value)
    {
        return value is string;
    }

    /// <summary>
    /// Used only by the comparer, to turn a blank into the same type as the other side.
    /// </summary>
    private static object Blank(object other)
    {
        if (other is string)
        {
            return string.Empty;
        }
        if (other is bool)
        {
            return false;
        }
        return 0.0;
    }

    private static int Rank(object value)
    {
        if (value is string)
        {
            return 1;
        }
        if (value is bool)
        {
            return 2;
        }
        return 0;
    }

    /// <summary>
    /// Blank stays null here; Number later reads it as 0.
    /// </summary>
    private EvalResult ToNumber(ref object value)
    {
        if (value == null || value is double)
        {
            return EvalResult.Success;
        }
        if (value is bool)
        {
            value = (bool)value ? 1.0 : 0.0;
            return EvalResult.Success;
        }
        string text = value as string;
        if (text != null)
        {
            double number;
            // NumberStyles.Any with the current culture accepts currency symbols, group
            // separators, exponents and parentheses. So "1,234" gives 1234 in a culture whose
            // group separator is a comma.
            if (double.TryParse(text.Trim(), NumberStyles.Any, CultureInfo.CurrentCulture, out number))
            {
                value = number;
                return EvalResult.Success;
            }
            DateTime date;
            // Empty or all-blank text is kept out of the date parse, so it ends as #VALUE! rather
            // than a date.
            if (text.Trim().Length > 0 && DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
            {
                value = DocumentHelpers.DateToSerial(date, date1904);
                return EvalResult.Success;
            }
            return EvalResult.ValueError;
        }
        // Other types go through the numeric conversion: an int 2 becomes 2.0, and a char gives
        // #VALUE!.
        object converted = afws(value);
        if (converted == null)
        {
            return EvalResult.ValueError;
        }
        value = converted;
        return EvalResult.Success;
    }

    /// <summary>
    /// Every branch returns a string, never null; Concatenate relies on this.
    /// </summary>
    private static string ToText(object value)
    {
        if (value == null)
        {
            return string.Empty;
        }
        if (value is bool)
        {
            return (bool)value ? "TRUE" : "FALSE";
        }
        // G15 rounds to 15 significant digits, so the double sum of 0.1 and 0.2 prints as "0.3".
        if (value is double || value is float || value is decimal)
        {
            return Convert.ToDouble(value).ToString("G15", CultureInfo.CurrentCulture);
        }
        // Integers and other types use the current culture's formatting.
        return Convert.ToString(value, CultureInfo.CurrentCulture);
    }

    /// <summary>
    /// Text must match TRUE or FALSE exactly apart from case, with no trimming: "true" gives true,
    /// while " TRUE" and "yes" give #VALUE!.
    /// </summary>
    private EvalResult ToLogical(ref object value)
    {
        if (value == null)
        {
            value = false;
            return EvalResult.Success;
        }
        if (value is bool)
        {
            return EvalResult.Success;
        }
        string text = value as string;
        if (text != null)
        {
            if (string.Equals(text, "TRUE", StringComparison.OrdinalIgnoreCase))
            {
                value = true;
                return EvalResult.Success;
            }
            if (string.Equals(text, "FALSE", StringComparison.OrdinalIgnoreCase))
            {
                value = false;
                return EvalResult.Success;
            }
            return EvalResult.ValueError;
        }
        object number = afws(value);
        if (number == null)
        {
            return EvalResult.ValueError;
        }
        // Any nonzero number is true, -0.5 included.
        value = (double)number != 0.0;
        return EvalResult.Success;
    }

    /// <summary>
    /// Callers use this only after Number-kind conversion, when the value is a double or null
    /// (blank); blank counts as 0.
    /// </summary>
    private static double Number(object value)
    {
        return value == null ? 0.0 : Convert.ToDouble(value);
    }

    /// <summary>
    /// Implicit intersection: a reference with more than one area never reduces to a value.
    /// Example: when xyt() is 1 and the formula's row 5 lies within area rows 2 through 9, the read
    /// uses offset 5 − 2 = 3. A formula outside both the rows and the columns gets #VALUE!.
    /// </summary>
    private EvalResult Dereference(ArgumentRange range, int row, int column, out object value)
    {
        value = null;
        if (range.xyu() != 1)
        {
            return EvalResult.ValueError;
        }
        ArgumentRange.Area area = range.Areas[0];
        // The case where xys() and xyt() both return 1 is tested first, so such a reference is
        // read directly, whatever the formula's position.
        if (range.xys() == 1 && range.xyt() == 1)
        {
            return range.xys(0, 0, 0, out value);
        }
        if (range.xyt() == 1 && row >= area.FirstRow && row <= area.LastRow)
        {
            return range.xys(row - area.FirstRow, 0, 0, out value);
        }
        if (range.xys() == 1 && column >= area.FirstColumn && column <= area.LastColumn)
        {
            return range.xys(0, column - area.FirstColumn, 0, out value);
        }
        return EvalResult.ValueError;
    }

    /// <summary>
    /// Returns the raw result: references stay ArgumentRange, and conversion to an argument kind is
    /// left to afws.
    /// </summary>
    private EvalResult EvaluateNode(int sheet, FormulaNode node, int row, int column, out object value)
    {
        value = null;
        switch (node.ajzi())
        {
            case ElementType.Number:
                value = node.GetWeight();
                return EvalResult.Success;
            case ElementType.String:
                value = node.GetText() ?? string.Empty;
                return EvalResult.Success;
            case ElementType.Boolean:
                value = node.ajzk() != 0;
                return EvalResult.Success;
            // A missing argument succeeds with a blank value, so adding a number to a missing
            // operand counts the missing one as 0.
            case ElementType.MissingArgument:
                return EvalResult.Success;
            case ElementType.Parentheses:
            case ElementType.MemFunction:
                // Only node[1] is evaluated; if ajzf() is below 1, there is no operand and the
                // result is #VALUE!.
                if (node.ajzf() < 1)
                {
                    return EvalResult.ValueError;
                }
                return EvaluateNode(sheet, node[1], row, column, out value);
            case ElementType.UnaryPlus:
            case ElementType.UnaryMinus:
            case ElementType.Percent:
                return Unary(sheet, node, row, column, out value);
            case ElementType.Add:
            case ElementType.Subtract:
            case ElementType.Multiply:
            case ElementType.Divide:
            case ElementType.Power:
                return Arithmetic(sheet, node, row, column, out value);
            case ElementType.Concat:
                return Concatenate(sheet, node, row, column, out value);
            case ElementType.LessThan:
            case ElementType.LessOrEqual:
            case ElementType.Equal:
            case ElementType.GreaterOrEqual:
            case ElementType.GreaterThan:
            case ElementType.NotEqual:
                return Comparison(sheet, node, row, column, out value);
            case ElementType.Intersection:
            case ElementType.Union:
                return Combine(sheet, node, row, column, out value);
            case ElementType.Function:
                return functions.Dispatch(node, sheet, row, column, out value);
            case ElementType.Name:
                // The name's formula is evaluated at the calling cell's sheet, row and column, so
                // any relative parts resolve against that cell.
                FormulaNode formula = NameResolver == null ? null : NameResolver(node.ajzk());
                if (formula == null)
                {
                    return EvalResult.NameError;
                }
                return EvaluateNode(sheet, formula, row, column, out value);
            case ElementType.Reference:
                return Reference(sheet, node.ajzh(), row, column, out value);
            default:
                return EvalResult.ValueError;
        }
    }

    /// <summary>
    /// The operand must be exactly one child and is converted to a number; 50 with Percent gives
    /// 0.5, and a blank gives 0.
    /// </summary>
    private EvalResult Unary(int sheet, FormulaNode node, int row, int column, out object value)
    {
        value = null;
        if (node.ajzf() != 1)
        {
            return EvalResult.ValueError;
        }
        object operand;
        EvalResult status = afws(sheet, node[1], row, column, out operand, ArgumentKind.Number);
        if (status != EvalResult.Success)
        {
            return status;
        }
        double number = Number(operand);
        switch (node.ajzi())
        {
            case ElementType.UnaryMinus:
                value = -number;
                break;
            case ElementType.Percent:
                value = number / 100.0;
                break;
            default:
                value = number;
                break;
        }
        return EvalResult.Success;
    }

    /// <summary>
    /// Exactly two children. Because the left side is evaluated first and its error returns at
    /// once, a #DIV/0! on the left wins over a #REF! on the right.
    /// </summary>
    private EvalResult Operands(int sheet, FormulaNode node, int row, int column, ArgumentKind kind, out object left, out object right)
    {
        left = null;
        right = null;
        if (node.ajzf() != 2)
        {
            return EvalResult.ValueError;
        }
        EvalResult status = afws(sheet, node[1], row, column, out left, kind);
        if (status != EvalResult.Success)
        {
            return status;
        }
        return afws(sheet, node[2], row, column, out right, kind);
    }

    /// <summary>
    /// Both operands arrive as number or blank, so a blank cell times 2 gives 0.
    /// </summary>
    private EvalResult Arithmetic(int sheet, FormulaNode node, int row, int column, out object value)
    {
        value = null;
        object left, right;
        EvalResult status = Operands(sheet, node, row, column, ArgumentKind.Number, out left, out right);
        if (status != EvalResult.Success)
        {
            return status;
        }
        double x = Number(left);
        double y = Number(right);
        double result;
        switch (node.ajzi())
        {
            case ElementType.Add:
                result = x + y;
                break;
            case ElementType.Subtract:
                result = x - y;
                break;
            case ElementType.Multiply:
                result = x * y;
                break;
            case ElementType.Divide:
                // Checked before dividing, because the double division would give an infinity or
                // NaN, not an error value.
                if (y == 0.0)
                {
                    return EvalResult.DivisionByZero;
                }
                result = x / y;
                break;
            default:
                // Zero to a negative power gives #DIV/0!; zero to the power zero gives #NUM!.
                if (x == 0.0 && y < 0.0)
                {
                    return EvalResult.DivisionByZero;
                }
                if (x == 0.0 && y == 0.0)
                {
                    return EvalResult.NumError;
                }
                result = Math.Pow(x, y);
                break;
        }
        // Results that overflow or have no real value become #NUM!: 1E308 * 10 overflows to
        // infinity, and Math.Pow(-8, 1.0 / 3) gives NaN.
        if (double.IsNaN(result) || double.IsInfinity(result))
        {
            return EvalResult.NumError;
        }
        value = result;
        return EvalResult.Success;
    }

    private EvalResult Concatenate(int sheet, FormulaNode node, int row, int column, out object value)
    {
        value = null;
        object left, right;
        EvalResult status = Operands(sheet, node, row, column, ArgumentKind.Text, out left, out right);
        if (status == EvalResult.Success)
        {
            // The Text kind always yields strings, so both casts hold: 1 and TRUE join as "1TRUE".
            value = (string)left + (string)right;
        }
        return status;
    }

    private EvalResult Comparison(int sheet, FormulaNode node, int row, int column, out object value)
    {
        value = null;
        object left, right;
        // Value kind reduces references but does not convert types, so the text "10" and the
        // number 10 rank differently: ="10"=10 is FALSE and "10">10 is TRUE.
        EvalResult status = Operands(sheet, node, row, column, ArgumentKind.Value, out left, out right);
        if (status != EvalResult.Success)
        {
            return status;
        }
        int comparison = afws(left, right);
        switch (node.ajzi())
        {
            case ElementType.LessThan:
                value = comparison < 0;
                break;
            case ElementType.LessOrEqual:
                value = comparison <= 0;
                break;
            case ElementType.Equal:
                value = comparison == 0;
                break;
            case ElementType.GreaterOrEqual:
                value = comparison >= 0;
                break;
            case ElementType.GreaterThan:
                value = comparison > 0;
                break;
            default:
                value = comparison != 0;
                break;
        }
        return EvalResult.Success;
    }

    /// <summary>
    /// The intersection of two references (#NULL! when they share no cell) or their union.
    /// </summary>
    private EvalResult Combine(int sheet, FormulaNode node, int row, int column, out object value)
    {
        value = null;
        object left, right;
        // Reference kind keeps both operands as ranges; any other value on either side gives
        // #VALUE!.
        EvalResult status = Operands(sheet, node, row, column, ArgumentKind.Reference, out left, out right);
        if (status != EvalResult.Success)
        {
            return status;
        }
        ArgumentRange first = left as ArgumentRange;
        ArgumentRange second = right as ArgumentRange;
        if (first == null || second == null)
        {
            return EvalResult.ValueError;
        }
        List<ArgumentRange.Area> areas = new List<ArgumentRange.Area>();
        if (node.ajzi() == ElementType.Union)
        {
            // Union appends all areas of both sides without merging, so overlapping or repeated
            // areas stay.
            areas.AddRange(first.Areas);
            areas.AddRange(second.Areas);
        }
        else
        {
            // Each pair of areas on the same sheet is clipped to its overlap: rows 1–5, columns
            // 0–2 against rows 3–8, columns 1–4 gives rows 3–5, columns 1–2.
            foreach (ArgumentRange.Area a in first.Areas)
            {
                foreach (ArgumentRange.Area b in second.Areas)
                {
                    int top = Math.Max(a.FirstRow, b.FirstRow);
                    int bottom = Math.Min(a.LastRow, b.LastRow);
                    int left2 = Math.Max(a.FirstColumn, b.FirstColumn);
                    int right2 = Math.Min(a.LastColumn, b.LastColumn);
                    if (a.Sheet == b.Sheet && top <= bottom && left2 <= right2)
                    {
                        areas.Add(new ArgumentRange.Area(a.Sheet, top, left2, bottom, right2));
                    }
                }
            }
            // Only the intersection can be empty; a union always has the areas of both sides.
            if (areas.Count == 0)
            {
                return EvalResult.NullError;
            }
        }
        value = new ArgumentRange(cells, areas);
        return EvalResult.Success;
    }

    /// <summary>
    /// A relative part in offset mode is added to the formula's position and wrapped by the mask;
    /// otherwise the stored number is used as it is. Row 10 with a stored 0xFFFE gives (10 + 65534)
    /// &amp; 0xFFFF = 8. Column 3 with a stored 0xFF gives (3 + 255) &amp; 0xFF = 2.
    /// </summary>
    private static int Place(int stored, bool absolute, bool offsets, int origin, int mask)
    {
        if (offsets && !absolute)
        {
            return (origin + stored) & mask;
        }
        return stored;
    }

    /// <summary>
    /// A reference node as a range: on the formula's sheet, or (3d) on the sheets that the
    /// external sheet entry names. Deleted references and sheets of other workbooks give #REF!.
    /// </summary>
    private EvalResult Reference(int sheet, ValueBuilder reference, int row, int column, out object value)
    {
        value = null;
        if (reference == null)
        {
            return EvalResult.RefError;
        }
        // Without a 3d part, the span is just the formula's own sheet.
        int firstSheet = sheet;
        int lastSheet = sheet;
        switch (reference.alox())
        {
            case OpKind.ReferenceError3d:
            case OpKind.AreaError3d:
                return EvalResult.RefError;
            case OpKind.Reference3d:
            case OpKind.Area3d:
                int book;
                // #REF! if the span lookup fails, if the entry is not internal, or if either sheet
                // number is below 1.
                if (!cells.TryGetSpanInfo(reference.adhm(), out book, out firstSheet, out lastSheet) || !cells.IsInternal(reference.adhm()) || firstSheet < 1 || lastSheet < 1)
                {
                    return EvalResult.RefError;
                }
                break;
        }
        // One offset flag governs all four coordinates; each coordinate has its own absolute flag.
        bool offsets = reference.alow();
        int firstRow = Place(reference.adhn(), reference.aloz(), offsets, row, 0xFFFF);
        int lastRow = Place(reference.adho(), reference.alpa(), offsets, row, 0xFFFF);
        int firstColumn = Place(reference.adhp(), reference.alpb(), offsets, column, 0xFF);
        int lastColumn = Place(reference.alpc(), reference.adhr(), offsets, column, 0xFF);
        List<ArgumentRange.Area> areas = new List<ArgumentRange.Area>();
        // Min and Max let a reversed span still give one area per sheet, in ascending order:
        // sheets 3 to 1 give areas on 1, 2 and 3.
        for (int s = Math.Min(firstSheet, lastSheet); s <= Math.Max(firstSheet, lastSheet); s++)
        {
            areas.Add(new ArgumentRange.Area(s, firstRow, firstColumn, lastRow, lastColumn));
        }
        value = new ArgumentRange(cells, areas);
        return EvalResult.Success;
    }
}
