/*
 * Turns a BIFF formula token stream into a FormulaNode tree by working through it like a postfix
 * evaluator with an operand stack. Decode puts the record, a fresh OperandStack and the format
 * version into fields, and ParseTokens then walks the bytes and sends each token code to a ParseX
 * method. Each handler moves the shared position past what it reads, pushes or pops nodes, and
 * returns 1 to go on or -1 to stop. Operator and function tokens pop their operands and push one
 * combined node, so a well-formed stream leaves exactly one node, the root. Reference tokens fill
 * a ValueBuilder through ReadReference, ReadArea and their error forms, and ParseMemFunction
 * decodes a nested, length-prefixed stream on a temporary stack.
 */
using System;

internal sealed class InstructionDecoder
{
    /// <summary>
    /// Versions at or above this value use the wider layouts: two-byte function ids, four-byte name
    /// fields, 16-bit reference words and 3D sheet indexes resolved through rangeIndex.
    /// </summary>
    private const int Biff8 = 0x0600;

    private IRangeIndex rangeIndex;
    private ItemRegistry registry;
    private int version;
    /// <summary>
    /// record and stack are set only for the span of a Decode call, and every Parse and Read method
    /// reads them, so calling those methods outside Decode would dereference null.
    /// </summary>
    private RecordBuilder record;
    private OperandStack stack;

    /// <summary>
    /// Keeps the registry used for function arity and names and the range index used for sheet
    /// lookups; neither is checked for null here.
    /// </summary>
    public InstructionDecoder(ItemRegistry fo, IRangeIndex by)
    {
        registry = fo;
        rangeIndex = by;
    }

    /// <summary>Decodes the formula tokens at the provided offset into an expression tree.</summary>
    /// <param name="bz">The source of the tokens</param>
    /// <param name="offset">The location of the tokens</param>
    /// <param name="length">The length of the token data. -1 if it is stored before the tokens</param>
    /// <param name="biffVersion">The version of the file format</param>
    public FormulaNode Decode(RecordBuilder bz, ref int offset, int length, int biffVersion)
    {
        record = bz;
        // A fresh stack on each call, so no nodes carry over from an earlier decode.
        stack = new OperandStack();
        version = biffVersion;
        FormulaNode result;
        // Any exception thrown while parsing is swallowed and reported as null, the same result a
        // -1 status gives.
        try
        {
            result = ParseTokens(ref offset, length);
        }
        catch
        {
            // Malformed token data
            result = null;
        }

        // The fields are dropped so the decoder holds no record between calls; position keeps
        // whatever value parsing reached, even on failure.
        stack = null;
        record = null;

        return result;
    }

    /// <summary>
    /// Returns the single root node, or null when a handler fails or the stack does not reduce to
    /// one node; position is left after the last byte consumed.
    /// </summary>
    private FormulaNode ParseTokens(ref int position, int length)
    {
        // A negative length means a two-byte length prefix sits at position; it is read and
        // skipped, and the token data starts right after it.
        if (length < 0)
        {
            length = record.alwn(position);
            position = position + 2;
        }
        int start = position;

        // Status 1 means continue; the first handler that returns -1 ends the loop.
        int status = 1;

        // Stops once the handlers have consumed length bytes; a handler that reads past the length
        // also ends the loop, because the difference is then at least length.
        while (position - start < length && status == 1)
        {
            byte b0 = record.alwo(position);
            switch (b0)
            {
                case 0x03:
                case 0x04:
                case 0x05:
                case 0x06:
                case 0x07:
                case 0x08:
                case 0x09:
                case 0x0A:
                case 0x0B:
                case 0x0C:
                case 0x0D:
                case 0x0E:
                case 0x0F:
                case 0x10:
                case 0x11:
                    // For an integer token holding 1, another holding 2 and then 0x03, two Number
                    // nodes are pushed and ParseBinary pops both into one Add node, leaving a
                    // single node.
                    status = ParseBinary(ref position);
                    break;

                case 0x12:
                case 0x13:
                case 0x14:
                case 0x15:
                    status = ParseUnary(ref position);
                    break;

                case 0x19:
                    status = ParseAttribute(ref position);
                    break;

                case 0x16:
                case 0x17:
                case 0x1C:
                case 0x1D:
                case 0x1E:
                case 0x1F:
                    status = ParseOperand(ref position);
                    break;

                case 0x21:
                case 0x22:
                case 0x41:
                case 0x42:
                case 0x61:
                case 0x62:
                    status = ParseFunction(ref position);
                    break;

                case 0x24:
                case 0x25:
                case 0x2A:
                case 0x2B:
                case 0x2C:
                case 0x2D:
                case 0x3A:
                case 0x3B:
                case 0x3C:
                case 0x3D:
                case 0x44:
                case 0x45:
                case 0x4A:
                case 0x4B:
                case 0x4C:
                case 0x4D:
                case 0x5A:
                case 0x5B:
                case 0x5C:
                case 0x5D:
                case 0x64:
                case 0x65:
                case 0x6A:
                case 0x6B:
                case 0x6C:
                case 0x6D:
                case 0x7A:
                case 0x7B:
                case 0x7C:
                case 0x7D:
                    status = ParseReference(ref position);
                    break;

                case 0x29:
                case 0x49:
                case 0x69:
                    status = ParseMemFunction(ref position);
                    break;

                case 0x23:
                case 0x39:
                case 0x43:
                case 0x59:
                case 0x63:
                case 0x79:
                    status = ParseName(ref position);
                    break;

                // An unlisted code stops parsing, so the whole formula decodes to null.
                default:
                    status = -1;
                    break;
            }
        }
        FormulaNode command = null;
        // A valid formula must leave exactly one node; zero nodes or several leftover operands
        // count as failure.
        if (status == 1 && !(stack.jxo() == 1))
        {
            status = -1;
        }
        if (status == 1)
        {
            command = stack.ahyx();
        }
        return command;
    }

    /// <summary>
    /// Wraps the top operand in a unary node; position moves past the token byte before the operand
    /// check, so a failure has still consumed it.
    /// </summary>
    private int ParseUnary(ref int position)
    {
        byte b0 = record.alwo(position);
        ++position;
        FormulaNode outlines;
        if (stack.jxo() < 1)
        {
            return -1;
        }
        outlines = new FormulaNode();

        switch (b0)
        {
            case 18:
                outlines.vka(ElementType.UnaryPlus);
                break;
            case 19:
                outlines.vka(ElementType.UnaryMinus);
                break;
            case 20:
                outlines.vka(ElementType.Percent);
                break;
            case 21:
                outlines.vka(ElementType.Parentheses);
                break;
            default:
                return -1;
        }

        // The operand is popped only after the kind switch succeeds, so an unknown code leaves the
        // stack unchanged.
        outlines.vkb(stack.ahyx());
        stack.jxo(outlines);
        return 1;
    }

    /// <summary>
    /// Skips the token byte, reads a one-byte attribute kind, then consumes that kind's payload;
    /// only kind 0x10 changes the stack.
    /// </summary>
    private int ParseAttribute(ref int position)
    {
        position = position + 1;
        FormulaNode outlines;
        byte b0 = record.alwo(position);
        position = position + 1;
        if (b0 == 0x10)
        {
            // Skips the two-byte payload, then replaces the top operand with a one-argument
            // Function node whose id is 4 and whose name comes from the string table.
            position = position + 2;
            if (stack.jxo() < 1) return -1;
            FormulaNode operand = stack.ahyx();
            outlines = new FormulaNode();
            outlines.vka(ElementType.Function);
            outlines.vkb(4);
            outlines.vka(StringTable.GetString2(1268169797));
            outlines.vkb(operand);
            stack.jxo(outlines);
        }
        else if (b0 == 0x04)
        {
            // Kind 0x04 carries a two-byte count followed by count+1 two-byte entries, all
            // skipped; for count 3 that is 2 + 8 = 10 bytes after the kind byte.
            int count = record.alwn(position);
            position = position + 2;
            position = position + (((count + 1) * 2));
        }
        else
        {
            // Other kinds are taken as a fixed two-byte payload and ignored.
            position = position + 2;
        }
        return 1;
    }

    private int ParseBinary(ref int position)
    {
        byte b0 = record.alwo(position);
        position = position + 1;
        FormulaNode outlines;
        // Needs two operands; with fewer, parsing fails before a node is built.
        if (stack.jxo() < 2)
        {
            return -1;
        }
        outlines = new FormulaNode();
        switch (b0)
        {
            case 0x03:
                outlines.vka(ElementType.Add);
                break;
            case 0x04:
                outlines.vka(ElementType.Subtract);
                break;
            case 0x05:
                outlines.vka(ElementType.Multiply);
                break;
            case 0x06:
                outlines.vka(ElementType.Divide);
                break;
            case 0x07:
                outlines.vka(ElementType.Power);
                break;
            case 0x08:
                outlines.vka(ElementType.Concat);
                break;
            case 0x09:
                outlines.vka(ElementType.LessThan);
                break;
            case 0x0A:
                outlines.vka(ElementType.LessOrEqual);
                break;
            case 0x0B:
                outlines.vka(ElementType.Equal);
                break;
            case 0x0C:
                outlines.vka(ElementType.GreaterOrEqual);
                break;
            case 0x0D:
                outlines.vka(ElementType.GreaterThan);
                break;
            case 0x0E:
                outlines.vka(ElementType.NotEqual);
                break;
            case 0x0F:
                outlines.vka(ElementType.Intersection);
                break;
            case 0x10:
                outlines.vka(ElementType.Union);
                break;
            default:
                return -1;
        }
        // The first pop is the right operand and the second the left, since the left was pushed
        // earlier; both go to vkc in that order.
        outlines.vkc(stack.ahyx());
        outlines.vkc(stack.ahyx());
        stack.jxo(outlines);
        return 1;
    }

    private int ParseFunction(ref int position)
    {
        FormulaNode command;
        int j, numArgs;
        byte @byte = record.alwo(position);
        position = position + 1;
        command = new FormulaNode();
        command.vka(ElementType.Function);
        numArgs = 0;
        switch (@byte)
        {
            case 0x21:
            case 0x41:
            case 0x61:
                // For fixed-argument codes the function id is two bytes from Biff8 on and one byte
                // before, and the argument count comes from the registry entry for that id.
                if (version >= Biff8)
                {
                    command.vkb(record.alwn(position));
                    position = position + 2;
                }
                else
                {
                    command.vkb(record.alwo(position));
                    position = position + 1;
                }
                // If the lookup or ymo() throws, only this token fails with -1, rather than the
                // exception reaching Decode.
                try
                {
                    numArgs = registry.GetById(command.ajzk()).ymo();
                }
                catch
                {
                    return -1;
                }

                break;
            case 0x22:
            case 0x42:
            case 0x62:
                // Variable-argument codes carry their own count byte before a two-byte id, so the
                // registry is not asked for arity.
                numArgs = record.alwo(position);
                position = position + 1;
                command.vkb(record.alwn(position));
                position = position + 2;
                break;
            default:
                return -1;
        }

        // A count larger than the stack holds would pop past the bottom, so it fails instead:
        // three arguments with two operands on the stack give -1.
        if (numArgs < 0 || numArgs > stack.jxo())
        {
            return -1;
        }

        command.vka(registry.GetNameById(command.ajzk()));
        if (numArgs > 0)
        {
            // Arguments are popped last-first: with a, b and c pushed, vkc receives c, then b,
            // then a.
            for (j = 1; j <= numArgs; j++)
            {
                command.vkc(stack.ahyx());
            }
        }
        stack.jxo(command);
        return 1;
    }

    private int ParseMemFunction(ref int position)
    {
        FormulaNode command;
        FormulaNode inner;
        int size;
        byte @byte = record.alwo(position);
        position = position + 1;
        command = new FormulaNode();
        command.vka(ElementType.MemFunction);
        size = 0;

        switch (@byte)
        {
            case 0x29:
            case 0x49:
            case 0x69:
                // The two-byte size is read but position does not move, so the nested ParseTokens
                // call reads the same word again as its length prefix and skips it.
                size = record.alwn(position);
                break;
            default:
                return -1;
        }

        // A size of zero or less means there are no nested tokens, and it is rejected.
        if (size <= 0)
        {
            return -1;
        }

        // The nested stream gets its own stack, so it has to reduce to exactly one node without
        // touching the outer operands; the outer stack is put back before the result is checked.
        OperandStack outer = stack;
        stack = new OperandStack();
        inner = ParseTokens(ref position, -1);
        stack = outer;
        if (inner == null)
        {
            return -1;
        }

        // The nested root becomes the only child of the MemFunction node pushed on the outer
        // stack.
        command.vkc(inner);
        stack.jxo(command);
        return 1;
    }

    private int ParseName(ref int position)
    {
        FormulaNode command;
        byte @byte = record.alwo(position);
        position = position + 1;

        command = new FormulaNode();
        command.vka(ElementType.Name);
        switch (@byte)
        {
            case 0x23:
            case 0x43:
            case 0x63:
                // The id is read at position itself and the skip includes it: four bytes in all
                // from Biff8 on, fourteen before.
                command.vkb(record.alwn(position));
                if (version >= Biff8)
                {
                    position = position + 4;
                }
                else
                {
                    position = position + 14;
                }
                break;
            case 0x39:
            case 0x59:
            case 0x79:
                // Makes sure a ValueBuilder exists before sheet data is stored on it.
                if (command.ajzh() == null)
                {
                    command.vka(new ValueBuilder());
                }
                // The cast to short makes values with the top bit set negative; before Biff8 only
                // negative indexes are accepted, after eight more bytes are skipped.
                short sheetIndex = (short)record.alwn(position);
                position = position + 2;
                if (version < Biff8)
                {
                    position = position + 8;
                    if (sheetIndex >= 0)
                    {
                        return -1;
                    }
                }
                else
                {
                    // From Biff8 on, the index is stored plus one and must be known to rangeIndex,
                    // otherwise the token fails.
                    command.ajzh().adhm(sheetIndex + 1);
                    int first, second, third;
                    if (!(rangeIndex.TryGetSpanInfo(command.ajzh().adhm(), out first, out second, out third)))
                    {
                        return -1;
                    }
                }
                command.vkb(record.alwn(position));
                if (version >= Biff8)
                {
                    position = position + 4;
                }
                else
                {
                    position = position + 14;
                    // Before Biff8 the sheet slot comes from ResolveHeight for the name id,
                    // falling back to 0 when the result is not positive.
                    int fdIndex = rangeIndex.ResolveHeight(command.ajzk());
                    if (fdIndex > 0)
                    {
                        command.ajzh().adhm(fdIndex);
                    }
                    else
                    {
                        command.ajzh().adhm(0);
                    }
                }
                break;
            default:
                return -1;
        }

        stack.jxo(command);
        return 1;
    }

    /// <summary>
    /// Literal operands: each accepted case pushes one node and moves position past the token byte
    /// and its payload.
    /// </summary>
    private int ParseOperand(ref int position)
    {
        FormulaNode command;
        byte bytecode = record.alwo(position);
        command = new FormulaNode();
        switch (bytecode)
        {
            case 0x16:
                position = position + 1;
                command.vka(ElementType.MissingArgument);
                // A missing argument consumes only the token byte and carries a null string.
                command.vka((string)null);
                stack.jxo(command);
                return 1;
            case 0x17:
                position = position + 1;
                command.vka(ElementType.String);
                // aehq takes position by reference and advances it past the string; its last flag
                // is true from Biff8 on.
                command.vka(record.aehq(ref position, true, version >= Biff8));
                stack.jxo(command);
                return 1;
            case 0x1C:
                // This code is rejected without moving position, which ends the parse.
                return -1;
            case 0x1D:
                command.vka(ElementType.Boolean);
                // Boolean: the value byte follows the token, and two bytes are consumed.
                command.vkb(record.alwo(position + 1));
                position = position + 2;
                stack.jxo(command);
                return 1;
            case 0x1E:
                command.vka(ElementType.Number);
                // Integer: a two-byte value follows the token and is stored as a double, with
                // three bytes consumed, so 0x1E followed by the value 5 gives Number 5.0.
                command.vka(Convert.ToDouble(record.alwn(position + 1)));
                position = position + 3;
                stack.jxo(command);
                return 1;
            case 0x1F:
                command.vka(ElementType.Number);
                // Number: eight bytes after the token byte are read by alwe, and nine bytes are
                // consumed.
                command.vka(record.alwe((uint)(position + 1)));
                position = position + 9;
                stack.jxo(command);
                return 1;
            default:
                return -1;
        }
    }

    private int ParseReference(ref int position)
    {
        int status = 1;
        byte @byte = record.alwo(position);
        position = position + 1;
        FormulaNode command = new FormulaNode();
        command.vka(ElementType.Reference);
        command.vka(new ValueBuilder());
        // The raw token byte is kept on the node next to the decoded reference.
        command.vkb(@byte);
        ValueBuilder value;
        switch (@byte)
        {
            case 0x24:
            case 0x2C:
            case 0x44:
            case 0x4C:
            case 0x64:
            case 0x6C:
                command.ajzh().adhm(OpKind.Reference);
                // Bit 3 of the code, which separates 0x2C from 0x24 and 0x2D from 0x25, is stored
                // as a boolean on the builder.
                command.ajzh().adhm((@byte & 8) == 8);
                status = ReadReference(ref position, command);
                break;
            case 0x25:
            case 0x2D:
            case 0x45:
            case 0x4D:
            case 0x65:
            case 0x6D:
                command.ajzh().adhm(OpKind.Area);
                command.ajzh().adhm((@byte & 8) == 8);
                status = ReadArea(ref position, command);
                break;
            case 0x3A:
            case 0x3B:
            case 0x3C:
            case 0x3D:
            case 0x5A:
            case 0x5B:
            case 0x5C:
            case 0x5D:
            case 0x7A:
            case 0x7B:
            case 0x7C:
            case 0x7D:
                // For 3D codes the low bits pick one of four kinds, the same across the 0x3A, 0x5A
                // and 0x7A families.
                value = command.ajzh();
                switch (@byte)
                {
                    case 0x3A:
                    case 0x5A:
                    case 0x7A:
                        value.adhm(OpKind.Reference3d);
                        break;
                    case 0x3C:
                    case 0x5C:
                    case 0x7C:
                        value.adhm(OpKind.ReferenceError3d);
                        break;
                    case 0x3B:
                    case 0x5B:
                    case 0x7B:
                        value.adhm(OpKind.Area3d);
                        break;
                    case 0x3D:
                    case 0x5D:
                    case 0x7D:
                        value.adhm(OpKind.AreaError3d);
                        break;
                }
                // 3D references always store false for this flag.
                value.adhm(false);
                int sheetRef = record.alwn(position);
                position = position + 2;
                int firstSheet = 0;
                int lastSheet = 0;
                // Before Biff8: a signed sheet reference that must not be positive, eight skipped
                // bytes, then first and last sheet words; 0xFFFF in either fails the token, and
                // both go to LookupSpanRange one-based, so sheets 0 and 2 become 1 and 3.
                if (version < Biff8)
                {
                    if ((short)sheetRef > 0)
                    {
                        return -1;
                    }
                    position = position + 8;
                    firstSheet = record.alwn(position);
                    if (firstSheet == 0xFFFF)
                    {
                        return -1;
                    }
                    position = position + 2;
                    lastSheet = record.alwn(position);
                    if (lastSheet == 0xFFFF)
                    {
                        return -1;
                    }
                    position = position + 2;
                    value.adhm(rangeIndex.LookupSpanRange(firstSheet + 1, lastSheet + 1));
                }
                else
                {
                    // From Biff8 on, the reference is stored plus one and must resolve through
                    // TryGetSpanInfo; on failure status becomes -1, the cell data is not read and
                    // no node is pushed.
                    value.adhm(sheetRef + 1);
                    int book;
                    if (!rangeIndex.TryGetSpanInfo(value.adhm(), out book, out firstSheet, out lastSheet))
                    {
                        status = -1;
                    }
                }
                if (status == 1)
                {
                    // The cell or area fields follow the sheet data; the error kinds skip the same
                    // number of bytes without reading them.
                    switch (value.alox())
                    {
                        case OpKind.Reference3d:
                            status = ReadReference(ref position, command);
                            break;
                        case OpKind.ReferenceError3d:
                            status = ReadReferenceError(ref position, command);
                            break;
                        case OpKind.Area3d:
                            status = ReadArea(ref position, command);
                            break;
                        case OpKind.AreaError3d:
                            status = ReadAreaError(ref position, command);
                            break;
                    }
                }
                break;
            default:
                // Any other code, including 0x2A, 0x2B and the others ParseTokens sends here,
                // returns -1 before a node is pushed.
                return -1;
        }

        if (status == 1)
        {
            stack.jxo(command);
        }
        return status;
    }

    /// <summary>
    /// Reads a single-cell reference, then copies it to the end fields so it reads as a one-cell
    /// area; it consumes four bytes from Biff8 on and three before.
    /// </summary>
    private int ReadReference(ref int position, FormulaNode command)
    {
        ValueBuilder value = command.ajzh();
        int word = record.alwn(position);
        position = position + 2;
        if (version >= Biff8)
        {
            // The first word goes whole into adhn and the low byte of the second word into adhp;
            // bits 15 and 14 of the second word, when clear, set the two boolean flags.
            value.adhn(word);
            word = record.alwn(position);
            value.adhp(word & 0xFF);
            value.adhn(!((word & 0x8000) == 0x8000));
            value.adhp(!((word & 0x4000) == 0x4000));
            // When alow() is true, a field whose flag is false is read as signed: 0xFFFE becomes
            // -(((0xFFFE ^ 0xFFFF) & 0xFFFF) + 1) = -2, and the byte 0xFF becomes -1.
            if (value.alow())
            {
                if (!value.aloz() && (value.adhn() & 0x8000) == 0x8000)
                {
                    value.adhn(-(((value.adhn() ^ 0xFFFF) & 0xFFFF) + 1));
                }
                if (!value.alpb() && (value.adhp() & 0x80) == 0x80)
                {
                    value.adhp(-(((value.adhp() ^ 0xFF) & 0xFF) + 1));
                }
            }
            position = position + 2;
        }
        else
        {
            // Before Biff8 the first word holds the flags in bits 15 and 14 and a 14-bit value,
            // and the second field is a single byte.
            value.adhn(word & 0x3FFF);
            value.adhn(!((word & 0x8000) == 0x8000));
            value.adhp(!((word & 0x4000) == 0x4000));
            value.adhp(record.alwo(position));
            if (value.alow())
            {
                // The 14-bit value is sign-extended from bit 13: 0x3FFF becomes -1 and 0x2000
                // becomes -8192.
                if (!value.aloz() && (value.adhn() & 0x2000) == 0x2000)
                {
                    value.adhn(-(((value.adhn() ^ 0x3FFF) & 0x3FFF) + 1));
                }
                if (!value.alpb() && (value.adhp() & 0x80) == 0x80)
                {
                    value.adhp(-(((value.adhp() ^ 0xFF) & 0xFF) + 1));
                }
            }
            position = position + 1;
        }
        // Start values and flags are copied to the end fields so later code can treat the
        // reference as an area.
        value.adho(value.adhn());
        value.adhq(value.adhp());
        value.adho(value.aloz());
        value.adhq(value.alpb());
        return 1;
    }

    /// <summary>
    /// No usable cell is read here: every field is zeroed with all flags true, and the payload is
    /// skipped at the size ReadReference would consume, four or three bytes.
    /// </summary>
    private int ReadReferenceError(ref int position, FormulaNode command)
    {
        ValueBuilder value = command.ajzh();
        value.adhn(0);
        value.adhp(0);
        value.adhn(true);
        value.adhp(true);
        value.adho(0);
        value.adhq(0);
        value.adho(true);
        value.adhq(true);
        if (version >= Biff8)
        {
            position = position + 4;
        }
        else
        {
            position = position + 3;
        }
        return 1;
    }

    /// <summary>
    /// From Biff8 on, two whole words go to adhn and adho, then two words each give a low byte and
    /// two flag bits, eight bytes in all; before Biff8 it reads two 14-bit words with flags
    /// followed by two single bytes, six bytes in all.
    /// </summary>
    private int ReadArea(ref int position, FormulaNode command)
    {
        ValueBuilder value = command.ajzh();
        int word = record.alwn(position);
        position = position + 2;
        if (version >= Biff8)
        {
            value.adhn(word);
            value.adho(record.alwn(position));
            position = position + 2;
            word = record.alwn(position);
            value.adhp(word & 0xFF);
            value.adhn(!((word & 0x8000) == 0x8000));
            value.adhp(!((word & 0x4000) == 0x4000));
            position = position + 2;
            word = record.alwn(position);
            value.adhq(word & 0xFF);
            value.adho(!((word & 0x8000) == 0x8000));
            value.adhq(!((word & 0x4000) == 0x4000));
            position = position + 2;
            // Same sign extension as ReadReference, applied to each of the four fields when alow()
            // is true and the checked flag is false; word fields use the 0xFFFF mask and byte
            // fields 0xFF.
            if (value.alow())
            {
                if (!value.aloz() && (value.adhn() & 0x8000) == 0x8000)
                {
                    value.adhn(-(((value.adhn() ^ 0xFFFF) & 0xFFFF) + 1));
                }
                if (!value.alpb() && (value.adhp() & 0x80) == 0x80)
                {
                    value.adhp(-(((value.adhp() ^ 0xFF) & 0xFF) + 1));
                }
                if (!value.alpa() && (value.adho() & 0x8000) == 0x8000)
                {
                    value.adho(-(((value.adho() ^ 0xFFFF) & 0xFFFF) + 1));
                }
                if (!value.adhr() && (value.alpc() & 0x80) == 0x80)
                {
                    value.adhq(-(((value.alpc() ^ 0xFF) & 0xFF) + 1));
                }
            }
        }
        else
        {
            value.adhn(word & 0x3FFF);
            value.adhn(!((word & 0x8000) == 0x8000));
            value.adhp(!((word & 0x4000) == 0x4000));
            word = record.alwn(position);
            position = position + 2;
            value.adho(word & 0x3FFF);
            value.adho(!((word & 0x8000) == 0x8000));
            value.adhq(!((word & 0x4000) == 0x4000));
            value.adhp(record.alwo(position));
            position = position + 1;
            value.adhq(record.alwo(position));
            position = position + 1;
            // Before Biff8 the word fields use the 14-bit mask, so 0x3FFE becomes -2.
            if (value.alow())
            {
                if (!value.aloz() && (value.adhn() & 0x2000) == 0x2000)
                {
                    value.adhn(-(((value.adhn() ^ 0x3FFF) & 0x3FFF) + 1));
                }
                if (!value.alpb() && (value.adhp() & 0x80) == 0x80)
                {
                    value.adhp(-(((value.adhp() ^ 0xFF) & 0xFF) + 1));
                }
                if (!value.alpa() && (value.adho() & 0x2000) == 0x2000)
                {
                    value.adho(-(((value.adho() ^ 0x3FFF) & 0x3FFF) + 1));
                }
                // As in the newer branch, this check uses the end-column flag through adhr.
                if (!value.adhr() && (value.alpc() & 0x80) == 0x80)
                {
                    value.adhq(-(((value.alpc() ^ 0xFF) & 0xFF) + 1));
                }
            }
        }
        return 1;
    }

    /// <summary>
    /// Zeroes all four fields with true flags and skips eight or six bytes, the same amount
    /// ReadArea reads.
    /// </summary>
    private int ReadAreaError(ref int position, FormulaNode command)
    {
        ValueBuilder value = command.ajzh();
        value.adhn(0);
        value.adhp(0);
        value.adhn(true);
        value.adhp(true);
        value.adho(0);
        value.adhq(0);
        value.adho(true);
        value.adhq(true);
        if (version >= Biff8)
        {
            position = position + 8;
        }
        else
        {
            position = position + 6;
        }
        return 1;
    }
}
