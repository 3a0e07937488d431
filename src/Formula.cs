/*
 * Turns an expression tree into BIFF formula tokens for a cell and prints it back as A1-style
 * text. Compile walks the tree depth first through Emit, which writes children before their
 * operator so the tokens come out in reverse Polish order, then prefixes their byte count.
 * EmitReference and PrintReference share Place, so a relative reference resolves against the same
 * cell whether it is written or printed. Function ids, defined names and sheet indexes are looked
 * up through the DocumentHost passed in.
 */
using System;
using System.Globalization;
using System.Text;

/// <summary>
/// A formula of a cell or a defined name, held as its expression tree (parsed from text or
/// decoded from tokens). It compiles to BIFF tokens (in reverse Polish order) and prints back
/// as text.
/// </summary>
internal sealed class Formula
{
    private readonly FormulaNode root;

    public Formula(FormulaNode root)
    {
        this.root = root;
    }

    public FormulaNode GetRoot()
    {
        return root;
    }

    /// <summary>
    /// The formula's tokens for the cell at row and column: their 2-byte size, then the tokens.
    /// References take the token class given (0 reference, 1 value, 2 array); references on other
    /// sheets are written with their external sheet's written index.
    /// </summary>
    public RecordBuilder Compile(BiffVersion version, DocumentHost host, int row, int column, int referenceClass)
    {
        // The tokens are built first because their size must precede them and is known only
        // afterwards.
        RecordBuilder tokens = new RecordBuilder(64);
        Emit(tokens, root, version, host, row, column, referenceClass);
        // Room for the tokens plus the two bytes of the size.
        RecordBuilder result = new RecordBuilder((int)tokens.aehq() + 2);
        result.aehq((int)tokens.aehq());
        for (int i = 0; i < tokens.aehq(); i++)
        {
            result.aehp(tokens.alwo(i));
        }
        return result;
    }

    /// <summary>
    /// Each case writes one node, children before the token of their parent, so 1+2*3 gives 1, 2,
    /// 3, multiply, add.
    /// </summary>
    private static void Emit(RecordBuilder tokens, FormulaNode node, BiffVersion version, DocumentHost host, int row, int column, int referenceClass)
    {
        // Any version other than BIFF5 is treated as BIFF8, which widens function ids and string
        // characters and changes the reference layout.
        bool biff8 = version != BiffVersion.Biff5;
        switch (node.ajzi())
        {
            case ElementType.Number:
                double number = node.GetWeight();
                // Whole numbers from 0 to 65535 fit the 2-byte integer token 0x1E; anything else,
                // such as 2.5 or -1, takes 0x1F with an 8-byte double.
                if (number >= 0 && number <= 65535 && Math.Floor(number) == number)
                {
                    tokens.aehp((byte)0x1E);
                    tokens.aehq((int)number);
                }
                else
                {
                    tokens.aehp((byte)0x1F);
                    tokens.aehp(number);
                }
                return;
            case ElementType.String:
                string text = node.GetText() ?? string.Empty;
                // The length goes in one byte, so text past 255 characters is cut off.
                if (text.Length > 255)
                {
                    text = text.Substring(0, 255);
                }
                tokens.aehp((byte)0x17);
                tokens.aehp((byte)text.Length);
                if (biff8)
                {
                    // In BIFF8 the flag byte 1 marks the characters as 2-byte Unicode; BIFF5
                    // writes them as 8-bit text with no flag.
                    tokens.aehp((byte)1);
                    tokens.aehq(text);
                }
                else
                {
                    tokens.alvz(text);
                }
                return;
            case ElementType.Boolean:
                tokens.aehp((byte)0x1D);
                tokens.aehp((byte)(node.ajzk() != 0 ? 1 : 0));
                return;
            case ElementType.MissingArgument:
                tokens.aehp((byte)0x16);
                return;
            case ElementType.MemFunction:
                // A memory-function wrapper adds no token of its own; only its operand is written.
                Emit(tokens, node[1], version, host, row, column, referenceClass);
                return;
            case ElementType.Parentheses:
            case ElementType.UnaryPlus:
            case ElementType.UnaryMinus:
            case ElementType.Percent:
                Emit(tokens, node[1], version, host, row, column, referenceClass);
                // The code is the kind's distance from UnaryPlus added to 0x12, so these kinds
                // must follow one another in ElementType in the order of their token codes.
                tokens.aehp((byte)(0x12 + (node.ajzi() - ElementType.UnaryPlus)));
                return;
            case ElementType.Function:
                // Arguments are numbered from 1 and are all written before the call token.
                for (int i = 1; i <= node.ajzf(); i++)
                {
                    Emit(tokens, node[i], version, host, row, column, referenceClass);
                }
                NameEntry entry = host.Functions.GetById(node.ajzk());
                // A function whose table entry fixes an argument count equal to this call's uses
                // the short 0x41 token; a variable count or an unknown function needs 0x42, which
                // also carries the number of arguments.
                if (entry != null && entry.ymo() >= 0 && entry.ymo() == node.ajzf())
                {
                    tokens.aehp((byte)0x41);
                    if (biff8)
                    {
                        tokens.aehq(node.ajzk());
                    }
                    else
                    {
                        tokens.aehp((byte)node.ajzk());
                    }
                }
                else
                {
                    tokens.aehp((byte)0x42);
                    tokens.aehp((byte)node.ajzf());
                    tokens.aehq(node.ajzk());
                }
                return;
            case ElementType.Name:
                tokens.aehp((byte)0x43);
                tokens.aehq(host.Measurer.MeasureWidth(node.ajzk()));
                // BIFF8 follows the name index with 2 zero bytes, BIFF5 with 12.
                for (int i = 0; i < (biff8 ? 2 : 12); i++)
                {
                    tokens.aehp((byte)0);
                }
                return;
            case ElementType.Reference:
                EmitReference(tokens, node.ajzh(), biff8, host, row, column, referenceClass);
                return;
            default:
                // Binary operators: the token codes 0x03 (Add) to 0x10 (Union) follow the order of
                // ElementType.
                Emit(tokens, node[1], version, host, row, column, referenceClass);
                Emit(tokens, node[2], version, host, row, column, referenceClass);
                tokens.aehp((byte)(0x03 + (node.ajzi() - ElementType.Add)));
                return;
        }
    }

    /// <summary>
    /// Resolves one stored row or column: when the reference holds offsets and this part is
    /// relative, the stored value is added to the cell's own and wrapped by the mask; otherwise it
    /// is used as stored. For origin row 5 and stored 0xFFFF, (5 + 0xFFFF) &amp; 0xFFFF gives 4,
    /// one row up.
    /// </summary>
    private static int Place(int stored, bool absolute, bool offsets, int origin, int mask)
    {
        return offsets && !absolute ? (origin + stored) & mask : stored;
    }

    private static void EmitReference(RecordBuilder tokens, ValueBuilder reference, bool biff8, DocumentHost host, int row, int column, int referenceClass)
    {
        bool offsets = reference.alow();
        int firstRow = Place(reference.adhn(), reference.aloz(), offsets, row, 0xFFFF);
        int lastRow = Place(reference.adho(), reference.alpa(), offsets, row, 0xFFFF);
        int firstColumn = Place(reference.adhp(), reference.alpb(), offsets, column, 0xFF);
        int lastColumn = Place(reference.alpc(), reference.adhr(), offsets, column, 0xFF);
        OpKind kind = reference.alox();
        // Area kinds carry a second corner; every kind other than the plain Reference and Area
        // refers to another sheet.
        bool area = kind == OpKind.Area || kind == OpKind.Area3d || kind == OpKind.AreaError3d;
        bool threeD = kind != OpKind.Reference && kind != OpKind.Area;
        bool deleted = kind == OpKind.ReferenceError3d || kind == OpKind.AreaError3d;
        // Deleted references occur only among the 3-D kinds, so the extra 2 turns 0x3A into 0x3C
        // and 0x3B into 0x3D; each reference class then adds 0x20, giving 0x24, 0x44 or 0x64 for a
        // plain cell.
        int code = threeD ? (area ? 0x3B : 0x3A) : (area ? 0x25 : 0x24);
        if (deleted)
        {
            code += 2;
        }
        code += 0x20 * referenceClass;
        tokens.aehp((byte)code);
        if (threeD)
        {
            RangeIndex index = host.Sheets.GetObserver();
            if (biff8)
            {
                // If the sheet span has no written index, the span id less one is written instead.
                int written = index.ResolveSpan(reference.adhm());
                tokens.aehq(written >= 0 ? written : reference.adhm() - 1);
            }
            else
            {
                int book, first, last;
                index.TryGetSpanInfo(reference.adhm(), out book, out first, out last);
                // BIFF5 writes 0xFFFF and eight zero bytes before the zero-based first and last
                // sheets of the span.
                tokens.aehq(0xFFFF);
                for (int i = 0; i < 8; i++)
                {
                    tokens.aehp((byte)0);
                }
                tokens.aehq(first - 1);
                tokens.aehq(last - 1);
            }
        }
        // The 0x8000 bit marks a relative row and 0x4000 a relative column; an absolute part
        // leaves its bit clear.
        int firstFlags = (reference.aloz() ? 0 : 0x8000) | (reference.alpb() ? 0 : 0x4000);
        int lastFlags = (reference.alpa() ? 0 : 0x8000) | (reference.adhr() ? 0 : 0x4000);
        if (biff8)
        {
            tokens.aehq(firstRow);
            if (area)
            {
                tokens.aehq(lastRow);
            }
            // BIFF8 keeps the row whole in 2 bytes and puts the flags on the column, masked to 8
            // bits; for $A1 the column word is 0 | 0x8000.
            tokens.aehq(firstColumn & 0xFF | firstFlags);
            if (area)
            {
                tokens.aehq(lastColumn & 0xFF | lastFlags);
            }
        }
        else
        {
            // BIFF5 packs the flags into the row, which keeps 14 bits, and writes each column as
            // one byte.
            tokens.aehq(firstRow & 0x3FFF | firstFlags);
            if (area)
            {
                tokens.aehq(lastRow & 0x3FFF | lastFlags);
            }
            tokens.aehp((byte)firstColumn);
            if (area)
            {
                tokens.aehp((byte)lastColumn);
            }
        }
    }

    /// <summary>
    /// The formula as text (without the leading '='), for the cell at row and column.
    /// </summary>
    public string ToText(DocumentHost host, int row, int column)
    {
        StringBuilder text = new StringBuilder();
        Print(text, root, host, row, column);
        return text.ToString();
    }

    private static readonly string[] Operators = { "+", "-", "*", "/", "^", "&", "<", "<=", "=", ">=", ">", "<>", " ", "," };

    private static void Print(StringBuilder text, FormulaNode node, DocumentHost host, int row, int column)
    {
        switch (node.ajzi())
        {
            case ElementType.Number:
                // R format prints the shortest text that reads back as the same double, with a '.'
                // in any culture.
                text.Append(node.GetWeight().ToString("R", CultureInfo.InvariantCulture));
                return;
            case ElementType.String:
                // Quotes inside the text are doubled, the way FormulaParser reads them back.
                text.Append('"').Append((node.GetText() ?? string.Empty).Replace("\"", "\"\"")).Append('"');
                return;
            case ElementType.Boolean:
                text.Append(node.ajzk() != 0 ? "TRUE" : "FALSE");
                return;
            // A missing argument prints as nothing, so the commas around it give IF(A1,,2).
            case ElementType.MissingArgument:
                return;
            case ElementType.MemFunction:
                Print(text, node[1], host, row, column);
                return;
            case ElementType.Parentheses:
                text.Append('(');
                Print(text, node[1], host, row, column);
                text.Append(')');
                return;
            case ElementType.UnaryPlus:
            case ElementType.UnaryMinus:
                text.Append(node.ajzi() == ElementType.UnaryPlus ? '+' : '-');
                Print(text, node[1], host, row, column);
                return;
            case ElementType.Percent:
                Print(text, node[1], host, row, column);
                text.Append('%');
                return;
            case ElementType.Function:
                text.Append(node.GetText()).Append('(');
                for (int i = 1; i <= node.ajzf(); i++)
                {
                    if (i > 1)
                    {
                        text.Append(',');
                    }
                    Print(text, node[i], host, row, column);
                }
                text.Append(')');
                return;
            case ElementType.Name:
                text.Append(host.Measurer.GetFormattedText(node.ajzk()));
                return;
            case ElementType.Reference:
                PrintReference(text, node.ajzh(), host, row, column);
                return;
            default:
                Print(text, node[1], host, row, column);
                // Operators is indexed by the distance from Add, the same order the binary token
                // codes follow.
                text.Append(Operators[node.ajzi() - ElementType.Add]);
                Print(text, node[2], host, row, column);
                return;
        }
    }

    private static void PrintReference(StringBuilder text, ValueBuilder reference, DocumentHost host, int row, int column)
    {
        OpKind kind = reference.alox();
        // A 3-D reference gets its sheet name and '!' when the index knows the id; a deleted one
        // then prints #REF! in place of the cell.
        if (kind != OpKind.Reference && kind != OpKind.Area)
        {
            string sheet;
            if (host.Sheets.GetObserver().TryGetName(reference.adhm(), out sheet))
            {
                text.Append(sheet).Append('!');
            }
            if (kind == OpKind.ReferenceError3d || kind == OpKind.AreaError3d)
            {
                text.Append("#REF!");
                return;
            }
        }
        bool offsets = reference.alow();
        AppendCell(text, Place(reference.adhn(), reference.aloz(), offsets, row, 0xFFFF), reference.aloz(), Place(reference.adhp(), reference.alpb(), offsets, column, 0xFF), reference.alpb());
        // AreaError3d has already returned, so only the two live area kinds print a second corner.
        if (kind == OpKind.Area || kind == OpKind.Area3d)
        {
            text.Append(':');
            AppendCell(text, Place(reference.adho(), reference.alpa(), offsets, row, 0xFFFF), reference.alpa(), Place(reference.alpc(), reference.adhr(), offsets, column, 0xFF), reference.adhr());
        }
    }

    /// <summary>Writes a cell in A1 style: $ before an absolute column or row.</summary>
    internal static void AppendCell(StringBuilder text, int row, bool rowAbsolute, int column, bool columnAbsolute)
    {
        if (columnAbsolute)
        {
            text.Append('$');
        }
        // Columns count from 0: below 26 one letter, else a leading letter from column / 26 - 1,
        // so column 27 prints AB; the zero-based row is printed plus one.
        if (column >= 26)
        {
            text.Append((char)('A' + column / 26 - 1));
        }
        text.Append((char)('A' + column % 26));
        if (rowAbsolute)
        {
            text.Append('$');
        }
        text.Append(row + 1);
    }
}
