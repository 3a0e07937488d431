/*
 * Reads formula text by recursive descent, one method per precedence level from Comparison down to
 * Primary; each level calls the next tighter one for its operands and loops while its own
 * operators follow, so operators of one level group to the left. The text and the read position
 * are fields shared by all levels and reset by Parse, so a parser works on one formula at a time.
 * A level throws FormatException where the text cannot be read, and Parse turns that, or text left
 * over at the end, into null. Function, defined and sheet names are resolved through the host
 * while reading.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

/// <summary>
/// Reads formula text (without its '=') into an expression tree of the shape InstructionDecoder
/// builds: numbers, "text", TRUE and FALSE, A1-style cells and areas (with $ for absolute parts,
/// and Sheet! or 'Sheet name'! or First:Last! for other sheets), defined names, function calls and
/// the operators, with the spreadsheet precedence (comparison, &amp;, + -, * /, ^, unary sign,
/// %). Text it cannot read gives null.
/// </summary>
internal sealed class FormulaParser
{
    /// <summary>
    /// Allows one or two column letters and up to five row digits, each optionally after $;
    /// ReadCell still checks the ranges.
    /// </summary>
    private static readonly Regex CellPattern = new Regex(@"^(\$?)([A-Za-z]{1,2})(\$?)([0-9]{1,5})$");

    private readonly DocumentHost host;

    /// <summary>
    /// The sheet id, used to look up defined names local to that sheet.
    /// </summary>
    private readonly int sheet;

    private string text;

    private int position;

    /// <summary>A parser for formulas of the sheet with that id (0 for a workbook name).</summary>
    public FormulaParser(DocumentHost host, int sheet)
    {
        this.host = host;
        this.sheet = sheet;
    }

    public FormulaNode Parse(string formula)
    {
        text = formula ?? string.Empty;
        position = 0;
        try
        {
            FormulaNode node = Comparison();
            SkipSpaces();
            // Text left after a complete formula, such as the 2 in "1 2", makes the whole parse
            // fail.
            return position == text.Length ? node : null;
        }
        catch (FormatException)
        {
            return null;
        }
    }

    private void SkipSpaces()
    {
        while (position < text.Length && char.IsWhiteSpace(text[position]))
        {
            position++;
        }
    }

    private bool Accept(string token)
    {
        SkipSpaces();
        // Compares at the position without running past the end, so a token longer than the rest
        // of the text does not match; spaces before a token are skipped first.
        if (string.CompareOrdinal(text, position, token, 0, token.Length) == 0)
        {
            position += token.Length;
            return true;
        }
        return false;
    }

    private static FormulaNode Node(ElementType kind, params FormulaNode[] children)
    {
        FormulaNode node = new FormulaNode();
        node.vka(kind);
        foreach (FormulaNode child in children)
        {
            node.vkb(child);
        }
        return node;
    }

    private FormulaNode Comparison()
    {
        FormulaNode left = Concatenation();
        while (true)
        {
            ElementType kind;
            // Two-character operators are tried before < and > so that <= is not read as <
            // followed by =.
            if (Accept("<="))
                kind = ElementType.LessOrEqual;
            else if (Accept(">="))
                kind = ElementType.GreaterOrEqual;
            else if (Accept("<>"))
                kind = ElementType.NotEqual;
            else if (Accept("="))
                kind = ElementType.Equal;
            else if (Accept("<"))
                kind = ElementType.LessThan;
            else if (Accept(">"))
                kind = ElementType.GreaterThan;
            else
                return left;
            left = Node(kind, left, Concatenation());
        }
    }

    private FormulaNode Concatenation()
    {
        FormulaNode left = Additive();
        while (Accept("&"))
        {
            left = Node(ElementType.Concat, left, Additive());
        }
        return left;
    }

    private FormulaNode Additive()
    {
        FormulaNode left = Term();
        while (true)
        {
            // Because Term binds tighter, 1+2*3 becomes Add(1, Multiply(2, 3)); the loop makes
            // 1-2-3 read as (1-2)-3.
            if (Accept("+"))
                left = Node(ElementType.Add, left, Term());
            else if (Accept("-"))
                left = Node(ElementType.Subtract, left, Term());
            else
                return left;
        }
    }

    private FormulaNode Term()
    {
        FormulaNode left = Power();
        while (true)
        {
            if (Accept("*"))
                left = Node(ElementType.Multiply, left, Power());
            else if (Accept("/"))
                left = Node(ElementType.Divide, left, Power());
            else
                return left;
        }
    }

    private FormulaNode Power()
    {
        FormulaNode left = Unary();
        while (Accept("^"))
        {
            left = Node(ElementType.Power, left, Unary());
        }
        return left;
    }

    /// <summary>
    /// Sign binds tighter than ^ here, so -2^2 reads as (-2)^2 and gives 4; % binds tighter still,
    /// applied to the operand before any sign.
    /// </summary>
    private FormulaNode Unary()
    {
        if (Accept("-"))
        {
            return Node(ElementType.UnaryMinus, Unary());
        }
        if (Accept("+"))
        {
            return Node(ElementType.UnaryPlus, Unary());
        }
        FormulaNode node = Primary();
        while (Accept("%"))
        {
            node = Node(ElementType.Percent, node);
        }
        return node;
    }

    private FormulaNode Primary()
    {
        SkipSpaces();
        if (position >= text.Length)
        {
            throw new FormatException();
        }
        char c = text[position];
        if (c == '(')
        {
            position++;
            FormulaNode inner = Comparison();
            if (!Accept(")"))
            {
                throw new FormatException();
            }
            return Node(ElementType.Parentheses, inner);
        }
        if (c == '"')
        {
            return StringLiteral();
        }
        // A number may start with a digit or '.'; a leading sign is left to Unary.
        if (char.IsDigit(c) || c == '.')
        {
            return NumberLiteral();
        }
        if (c == '\'')
        {
            string quoted = QuotedSheet();
            if (!Accept("!"))
            {
                throw new FormatException();
            }
            // A quoted name such as 'My Sheet'!A1 must be followed by '!' and names a single
            // sheet, used as both ends of the span.
            return Reference(quoted, quoted, Word());
        }
        string word = Word();
        if (word.Length == 0)
        {
            throw new FormatException();
        }
        SkipSpaces();
        // A word followed by '(' is a function call, whatever else it could be.
        if (position < text.Length && text[position] == '(')
        {
            return Function(word);
        }
        if (Accept("!"))
        {
            return Reference(word, word, Word());
        }
        // A colon after the word may begin a sheet span such as First:Last!A1; if no '!' follows,
        // the position is restored so the colon can be read as part of an area like A1:B2.
        int save = position;
        if (Accept(":"))
        {
            string second = Word();
            if (Accept("!"))
            {
                return Reference(word, second, Word());
            }
            position = save;
        }
        if (string.Equals(word, "TRUE", StringComparison.OrdinalIgnoreCase) || string.Equals(word, "FALSE", StringComparison.OrdinalIgnoreCase))
        {
            FormulaNode logical = Node(ElementType.Boolean);
            // TRUE has four letters, so it stores 1 and FALSE 0.
            logical.vkb(word.Length == 4 ? 1 : 0);
            return logical;
        }
        if (CellPattern.IsMatch(word))
        {
            return Reference(null, null, word);
        }
        // Any other word must be a defined name known for this sheet; an index below 1 means it
        // was not found.
        int index = host.Measurer.MeasureText(word, sheet);
        if (index < 1)
        {
            throw new FormatException();
        }
        FormulaNode name = Node(ElementType.Name);
        name.vkb(index);
        return name;
    }

    private string Word()
    {
        SkipSpaces();
        int start = position;
        // Keeps letters, digits, '_', '.' and '$', so $A$1 and sheet names with dots stay one
        // word; it may return empty.
        while (position < text.Length && (char.IsLetterOrDigit(text[position]) || text[position] == '_' || text[position] == '.' || text[position] == '$'))
        {
            position++;
        }
        return text.Substring(start, position - start);
    }

    private string QuotedSheet()
    {
        position++;
        System.Text.StringBuilder name = new System.Text.StringBuilder();
        while (true)
        {
            if (position >= text.Length)
            {
                throw new FormatException();
            }
            if (text[position] == '\'')
            {
                // A doubled quote inside the name stands for one quote, so 'It''s'! gives It's;
                // reaching the end without a closing quote fails.
                if (position + 1 < text.Length && text[position + 1] == '\'')
                {
                    name.Append('\'');
                    position += 2;
                    continue;
                }
                position++;
                return name.ToString();
            }
            name.Append(text[position++]);
        }
    }

    private FormulaNode StringLiteral()
    {
        position++;
        System.Text.StringBuilder value = new System.Text.StringBuilder();
        while (true)
        {
            if (position >= text.Length)
            {
                throw new FormatException();
            }
            if (text[position] == '"')
            {
                // The same doubling rule holds for text: "say ""hi""" gives say "hi".
                if (position + 1 < text.Length && text[position + 1] == '"')
                {
                    value.Append('"');
                    position += 2;
                    continue;
                }
                position++;
                break;
            }
            value.Append(text[position++]);
        }
        FormulaNode node = Node(ElementType.String);
        node.vka(value.ToString());
        return node;
    }

    private FormulaNode NumberLiteral()
    {
        // The pattern always matches, possibly empty; TryParse then rejects what is not a number,
        // such as a lone '.', while 1.5e3 gives 1500.
        Match match = Regex.Match(text.Substring(position), @"^[0-9]*\.?[0-9]*([eE][+-]?[0-9]+)?");
        double value;
        if (!double.TryParse(match.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
        {
            throw new FormatException();
        }
        position += match.Length;
        FormulaNode node = Node(ElementType.Number);
        node.vka(value);
        return node;
    }

    private FormulaNode Function(string name)
    {
        // The name is tried as written and then in upper case, so sum( finds SUM.
        NameEntry entry = host.Functions[name] ?? host.Functions[name.ToUpperInvariant()];
        if (entry == null)
        {
            throw new FormatException();
        }
        FormulaNode node = Node(ElementType.Function);
        node.vkb(entry.GetId());
        node.vka(entry.GetName());
        // Primary has already seen the '(', so this always consumes it.
        Accept("(");
        if (Accept(")"))
        {
            return node;
        }
        do
        {
            SkipSpaces();
            // An empty slot before ',' or ')' becomes a missing argument, so IF(A1,,2) keeps three
            // arguments.
            if (position < text.Length && (text[position] == ',' || text[position] == ')'))
            {
                node.vkb(Node(ElementType.MissingArgument));
            }
            else
            {
                node.vkb(Comparison());
            }
        }
        while (Accept(","));
        if (!Accept(")"))
        {
            throw new FormatException();
        }
        return node;
    }

    private static bool ReadCell(string word, out int row, out bool rowAbsolute, out int column, out bool columnAbsolute)
    {
        row = column = 0;
        rowAbsolute = columnAbsolute = false;
        Match match = CellPattern.Match(word);
        if (!match.Success)
        {
            return false;
        }
        string letters = match.Groups[2].Value.ToUpperInvariant();
        // Columns count from 0: AA is (0 + 1) * 26 + 0 = 26 and IV is (8 + 1) * 26 + 21 = 255, the
        // last allowed.
        column = letters.Length == 1 ? letters[0] - 'A' : (letters[0] - 'A' + 1) * 26 + letters[1] - 'A';
        // Row digits are one-based in the text and zero-based here; A0 and rows past 65536 are
        // rejected below.
        row = int.Parse(match.Groups[4].Value, CultureInfo.InvariantCulture) - 1;
        columnAbsolute = match.Groups[1].Length > 0;
        rowAbsolute = match.Groups[3].Length > 0;
        return column <= 255 && row >= 0 && row <= 65535;
    }

    /// <summary>
    /// A cell, or an area when a second cell follows a colon; on the sheets first to last when they
    /// are given.
    /// </summary>
    private FormulaNode Reference(string firstSheet, string lastSheet, string cell)
    {
        int row, column, lastRow, lastColumn;
        bool rowAbsolute, columnAbsolute, lastRowAbsolute, lastColumnAbsolute;
        if (!ReadCell(cell, out row, out rowAbsolute, out column, out columnAbsolute))
        {
            throw new FormatException();
        }
        bool area = false;
        // Without a second corner the last row and column repeat the first, so a single cell is
        // stored as a one-cell range.
        lastRow = row;
        lastColumn = column;
        lastRowAbsolute = rowAbsolute;
        lastColumnAbsolute = columnAbsolute;
        int save = position;
        // An area's second corner must be a valid cell; a colon followed by anything else fails
        // rather than being left unread.
        if (Accept(":"))
        {
            if (ReadCell(Word(), out lastRow, out lastRowAbsolute, out lastColumn, out lastColumnAbsolute))
            {
                area = true;
            }
            else
            {
                throw new FormatException();
            }
        }
        else
        {
            position = save;
        }
        ValueBuilder value = new ValueBuilder();
        if (firstSheet != null)
        {
            RangeIndex index = host.Sheets.GetObserver();
            // Both sheet names must resolve to one span id of at least 1; the span is acquired
            // before the reference takes its id.
            int id = index.LookupNamePair(firstSheet, lastSheet);
            if (id < 1)
            {
                throw new FormatException();
            }
            index.Acquire(id);
            value.adhm(id);
            value.adhm(area ? OpKind.Area3d : OpKind.Reference3d);
        }
        else
        {
            value.adhm(area ? OpKind.Area : OpKind.Reference);
        }
        value.adhm(false);
        value.adhn(row);
        value.adhn(rowAbsolute);
        value.adhp(column);
        value.adhp(columnAbsolute);
        value.adho(lastRow);
        value.adho(lastRowAbsolute);
        value.adhq(lastColumn);
        value.adhq(lastColumnAbsolute);
        FormulaNode node = Node(ElementType.Reference);
        node.vka(value);
        return node;
    }
}
