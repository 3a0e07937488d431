/*
 * Compiles a token stream into a flat instruction array and runs it as a small stack machine that
 * maps input numbers to output numbers. The constructor reads the bytes of the stream resolved
 * from fcr and parses them once; Evaluate then pushes the mapped inputs, runs Execute and pops the
 * outputs. Parsing and execution share the position field, as write cursor while parsing and as
 * program counter while executing. Nested blocks become If or IfElse instructions whose targets
 * point past their blocks, and each block ends in a Return that ends one recursive Execute call.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal sealed class ExpressionVm : MappingBase
{
    /// <summary>
    /// Grows in steps of 64 during parsing and keeps its spare slots zero-filled; a zero-filled
    /// slot decodes as a Number instruction with value 0, so only a Return keeps Execute from
    /// running into them.
    /// </summary>
    private ExpressionVm.Instruction[] instructions;
    /// <summary>
    /// Index of the next instruction to write while parsing, and the program counter while
    /// executing; Parse and Evaluate each reset it to 0.
    /// </summary>
    private ushort position = 0;

    /// <summary>
    /// Operand stack, replaced with a fresh 100-slot array on every Evaluate call; stackSize counts
    /// the live entries from index 0 upward.
    /// </summary>
    private StackValue[] stack;
    private int stackSize;

    public ExpressionVm(Host host) : base(host)
    {
        // The program is parsed once here; Evaluate only runs the resulting instructions.
        ContentStream stream = (ContentStream)PageSource.ResolveStream((ColorImage)fcr);
        byte[] data = PageSource.ajwn(stream);
        BitReader reader = new BitReader(data);
        Parse(reader);
    }

    /// <summary>
    /// Holds one entry per Operator member, in the same order: ParseBlock turns the index of the
    /// matching entry into the Operator value, so reordering either side changes which operation a
    /// name runs.
    /// </summary>
    private static string[] OperatorNames = new string[] { StringTable.GetString2(1267769170), StringTable.GetString2(1268145825), StringTable.GetString2(1267821485), StringTable.GetString2(1268145823), StringTable.GetString2(1267769139), StringTable.GetString2(1268145801), StringTable.GetString2(1268145799), StringTable.GetString2(1267853304), StringTable.GetString2(1268145789), StringTable.GetString2(1268145771), StringTable.GetString2(1268145767), StringTable.GetString2(1267823816), StringTable.GetString2(1268145756), StringTable.GetString2(1267769117), StringTable.GetString2(1268145738), StringTable.GetString2(1268145728), StringTable.GetString2(1267764113), StringTable.GetString2(1267767550), StringTable.GetString2(1267767540), StringTable.GetString2(1267858975), StringTable.GetString2(1268145726), StringTable.GetString2(1267859082), StringTable.GetString2(1268145711), StringTable.GetString2(1268145688), StringTable.GetString2(1267910880), StringTable.GetString2(1267858976), StringTable.GetString2(1267857121), StringTable.GetString2(1267858985), StringTable.GetString2(1267857130), StringTable.GetString2(1267859014), StringTable.GetString2(1267856983), StringTable.GetString2(1267943884), StringTable.GetString2(1267910910), StringTable.GetString2(1268145687), StringTable.GetString2(1267857009), StringTable.GetString2(1268145677), StringTable.GetString2(1268146171), StringTable.GetString2(1268146160), StringTable.GetString2(1268146156), StringTable.GetString2(1268146138) };

    /// <summary>
    /// Makes instructions long enough to hold slot index, growing by 64 entries at a time and never
    /// past ushort.MaxValue; a 64-slot array with index 64 becomes 128 slots, with the old entries
    /// copied to the front.
    /// </summary>
    private void EnsureCapacity(ushort index)
    {
        while(index >= instructions.Length)
        {
            Instruction[] grown = new Instruction[Math.Min(instructions.Length+64, (int)ushort.MaxValue)];
            instructions.CopyTo(grown, 0);
            instructions = grown;
        }
    }

    /// <summary>
    /// Reads tokens until a BlockEnd or until position reaches ushort.MaxValue, appending one
    /// instruction per recognised token. A nested BlockStart recurses, so each nesting level uses
    /// one call frame, and the nested call returns right after writing its Return.
    /// </summary>
    private void ParseBlock(BitReader reader)
    {
        // Deep nesting throws InsufficientExecutionStackException here instead of overflowing the
        // thread stack.
        RuntimeHelpers.EnsureSufficientExecutionStack();
        while(position < ushort.MaxValue && reader.__nb102feecc1b5e94abbbc696c())
        {
            switch(reader.__nfff0bb3b3070c64d2773dcc0())
            {
                case BitReader.TokenKind.Number:
                {
                    EnsureCapacity(position);
                    instructions[position].Operation = InstructionKind.Number;
                    // The value read is narrowed to float, the only number type the machine
                    // stores.
                    instructions[position].Number = (float)reader.uto();
                    position++;
                    break;
                }
                case BitReader.TokenKind.BlockStart:
                {
                    EnsureCapacity(position);
                    // The slot at start is reserved now and filled in after the block or blocks
                    // are parsed, because its targets are only known then.
                    int start = position;
                    position++;
                    ParseBlock(reader);
                    reader.__nb102feecc1b5e94abbbc696c();
                    // A second block right after the first makes this an IfElse whose JumpTarget
                    // is the first instruction of the second block; with one block only EndTarget
                    // is set.
                    if(reader.__nfff0bb3b3070c64d2773dcc0() == BitReader.TokenKind.BlockStart)
                    {
                        instructions[start].Operation = InstructionKind.IfElse;
                        instructions[start].JumpTarget = position;
                        ParseBlock(reader);
                        reader.__nb102feecc1b5e94abbbc696c();
                    }
                    else
                    {
                        instructions[start].Operation = InstructionKind.If;
                    }
                    // EndTarget is the slot just past the last block's Return. For example a
                    // single block holding one number, starting at 5, gives If at 5, Number at 6,
                    // Return at 7 and EndTarget 8.
                    instructions[start].EndTarget = position;
                    break;
                }
                case BitReader.TokenKind.BlockEnd:
                {
                    // Every block, the outermost included, closes with a Return; Execute needs it
                    // to end the recursive call that runs the block.
                    EnsureCapacity(position);
                    instructions[position].Operation = InstructionKind.Return;
                    position++;
                    return;
                }
                case BitReader.TokenKind.Name:
                {
                    // Names are matched ignoring case and the first match wins; a name with no
                    // match emits no instruction.
                    for(int i=0; i<OperatorNames.Length; i++)
                    {
                        if(OperatorNames[i].Equals(reader.__n6f2283d51752b1180651cd30(), StringComparison.OrdinalIgnoreCase))
                        {
                            EnsureCapacity(position);
                            instructions[position].Operation = InstructionKind.Function;
                            instructions[position].Function = (Operator)(byte)i;
                            position++;
                            break;
                        }
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Starts a fresh 64-slot program at position 0, calls the reader once before the outermost
    /// ParseBlock, and leaves position just past the last instruction written.
    /// </summary>
    private void Parse(BitReader reader)
    {
        position = 0;
        instructions = new Instruction[64];
        reader.__nb102feecc1b5e94abbbc696c();
        ParseBlock(reader);
    }

    /// <summary>
    /// A count that would bring stackSize to 100 or more is refused, so at most 99 of the 100 slots
    /// are ever filled; negative counts are refused too.
    /// </summary>
    private bool WouldOverflow(int count) => count < 0 || stackSize+count >= 100;

    /// <summary>
    /// True when fewer than count entries are live or count is negative.
    /// </summary>
    private bool WouldUnderflow(int count) => count < 0 || stackSize-count < 0;

    /// <summary>
    /// Pushes a number; on a full stack the value is dropped without notice.
    /// </summary>
    private void Push(float value)
    {
        if(!WouldOverflow(1))
        {
            stack[stackSize].Kind = ValueKind.Number;
            stack[stackSize].Number = value;
            stackSize++;
        }
    }

    /// <summary>
    /// Pushes a value tagged Boolean, so the logical operators can tell it from a number by Kind.
    /// </summary>
    private void Push(bool value)
    {
        if(!WouldOverflow(1))
        {
            stack[stackSize].Kind = ValueKind.Boolean;
            stack[stackSize].Flag = value;
            stackSize++;
        }
    }

    /// <summary>
    /// Pops the top entry as a number, or returns 0 and leaves the stack unchanged when it is
    /// empty.
    /// </summary>
    private float PopNumber()
    {
        if(!WouldUnderflow(1))
        {
            return stack[--stackSize].Number;
        }
        else
        {
            return 0f;
        }
    }

    /// <summary>
    /// Pops the top entry as a boolean, or returns false when the stack is empty.
    /// </summary>
    private bool PopBool()
    {
        if(!WouldUnderflow(1))
        {
            return stack[--stackSize].Flag;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Duplicates the top count entries above themselves, keeping their order: [a b c] with count 2
    /// becomes [a b c b c]. Nothing happens if fewer than count entries exist or the copies would
    /// not fit; count 0 leaves the stack as it is.
    /// </summary>
    private void CopyTop(int count)
    {
        if(!WouldUnderflow(count) && !WouldOverflow(count))
        {
            Array.Copy(stack, stackSize-count, stack, stackSize, count);
            stackSize += count;
        }
    }

    /// <summary>
    /// Rotates the top count entries toward the top by shift places: [a b c] with count 3 and shift
    /// 1 becomes [c a b]. Nothing happens for count 0, shift 0, a negative count or a count above
    /// stackSize.
    /// </summary>
    private void Roll(int count, int shift)
    {
        if(WouldUnderflow(count) || shift == 0 || count == 0)
            return;

        // A positive shift is reduced modulo count; a negative one becomes the equivalent forward
        // shift, so count 3 and shift -1 give 2 and [a b c] becomes [b c a].
        if(shift >= 0)
        {
            shift %= count;
        }
        else
        {
            shift = (-shift)%count;
            if(shift != 0)
                shift = count-shift;
        }

        // Each pass saves the top entry, moves the count-1 entries below it up one slot and puts
        // the saved entry at the bottom of the window.
        for(int i=0; i<shift; i++)
        {
            ExpressionVm.StackValue top = stack[stackSize-1];
            Array.Copy(stack, stackSize-count, stack, stackSize-count+1, count-1);
            stack[stackSize-count] = top;
        }
    }

    /// <summary>
    /// Pushes a copy of the entry depth places below the top, so depth 0 duplicates the top and [a
    /// b c] with depth 2 pushes a. It needs depth+1 live entries and one free slot, otherwise
    /// nothing happens.
    /// </summary>
    private void Index(int depth)
    {
        if(!WouldOverflow(1) && !WouldUnderflow(depth+1))
        {
            stack[stackSize] = stack[stackSize-depth-1];
            stackSize++;
        }
    }

    /// <summary>
    /// Runs instructions from position until a Return or the end of the array. If and IfElse run
    /// their blocks by calling Execute recursively, and the nested call comes back with position
    /// just past the block's Return.
    /// </summary>
    private void Execute()
    {
        // Nested conditionals recurse here as in ParseBlock, so deep nesting throws instead of
        // overflowing the thread stack.
        RuntimeHelpers.EnsureSufficientExecutionStack();
        while(position < instructions.Length)
        {
            switch(instructions[position].Operation)
            {
                // numeric constant
                case InstructionKind.Number:
                {
                    Push(instructions[position++].Number);
                    break;
                }
                // if
                case InstructionKind.If:
                {
                    // True runs the block starting at the next slot, whose Return leaves position
                    // at EndTarget; false jumps straight to EndTarget.
                    if(PopBool())
                    {
                        position++;
                        Execute();
                    }
                    else
                    {
                        position = instructions[position++].EndTarget;
                    }
                    break;
                }
                // ifelse
                case InstructionKind.IfElse:
                {
                    // The end is read before Execute moves position. True enters the first block
                    // at the next slot, false the second at JumpTarget; either way position is
                    // then set to the end, skipping the other block.
                    ushort end = instructions[position].EndTarget;
                    if(PopBool())
                    {
                        position++;
                    }
                    else
                    {
                        position = instructions[position].JumpTarget;
                    }
                    Execute();
                    position = end;
                    break;
                }
                case InstructionKind.Return:
                {
                    // Stepping past the Return before returning lets the caller carry on at the
                    // next instruction.
                    position++;
                    return;
                }
                case InstructionKind.Function:
                {
                    // position moves past the Function instruction before the operator runs.
                    switch(instructions[position++].Function)
                    {
                        // abs
                        case Operator.Abs:
                        {
                            Push(Math.Abs(PopNumber()));
                            break;
                        }
                        // add
                        case Operator.Add:
                        {
                            Push(PopNumber()+PopNumber());
                            break;
                        }
                        // bitand
                        case Operator.And:
                        {
                            // The top entry's Kind decides: booleans combine logically, otherwise
                            // both operands are cut to int and combined bitwise, so 6 and 3 give
                            // 2.
                            if(stackSize > 0 && stack[stackSize-1].Kind == ValueKind.Boolean)
                            {
                                Push(PopBool() && PopBool());
                            }
                            else
                            {
                                int right = (int)PopNumber();
                                int left = (int)PopNumber();
                                Push((float)(left & right));
                            }
                            break;
                        }
                        // atan2
                        case Operator.Atan:
                        {
                            float right = PopNumber();
                            float left = PopNumber();
                            // Computes atan2(left, right) in degrees, folded into the range 0 to
                            // 360. For example, -1 and 1 give -45, which becomes 315. The signs
                            // of both operands choose the quadrant, so 1,-1 gives 135.
                            left = (float)(Math.Atan2(left, right)*180.0/Math.PI);
                            if(left < 0)
                            {
                                left += 360;
                            }
                            Push(left);
                            break;
                        }
                        // bitshift
                        case Operator.Bitshift:
                        {
                            // The shift count is on top. Positive counts shift left, negative ones
                            // shift right keeping the sign, so 1 and 3 give 8 and -16 and -2 give
                            // -4; C# uses only the low five bits of an int shift count.
                            int shift = (int)PopNumber();
                            int value = (int)PopNumber();
                            if(shift > 0)
                            {
                                Push((float)(value<<shift));
                            }
                            else if(shift < 0)
                            {
                                Push((float)(value>>-shift));
                            }
                            else
                            {
                                Push((float)value);
                            }
                            break;
                        }
                        // ceil
                        case Operator.Ceiling:
                        {
                            Push((float)Math.Ceiling(PopNumber()));
                            break;
                        }
                        // copy
                        case Operator.Copy:
                        {
                            // The count is popped first, so it is not among the copied entries.
                            CopyTop((int)PopNumber());
                            break;
                        }
                        // cos
                        case Operator.Cos:
                        {
                            float angle = PopNumber();
                            // Angles are in degrees, so 60 gives 0.5.
                            Push((float)Math.Cos(angle*Math.PI/180));
                            break;
                        }
                        // cvi
                        case Operator.Cvi:
                        {
                            // The cast truncates toward zero: -2.7 gives -2.
                            Push((float)(int)PopNumber());
                            break;
                        }
                        // cvr
                        case Operator.Cvr:
                        {
                            // Numbers are already stored as float, so the value goes back
                            // unchanged.
                            Push(PopNumber());
                            break;
                        }
                        // div
                        case Operator.Div:
                        {
                            float right = PopNumber();
                            float left = PopNumber();
                            // Float division, so a zero divisor yields infinity or NaN rather than
                            // an exception.
                            Push(left/right);
                            break;
                        }
                        // dup
                        case Operator.Dup:
                        {
                            CopyTop(1);
                            break;
                        }
                        // equal
                        case Operator.Eq:
                        {
                            // Compares two booleans when the top entry is a boolean, otherwise two
                            // numbers; the result is a boolean.
                            if(stackSize > 0 && stack[stackSize-1].Kind == ValueKind.Boolean)
                            {
                                Push(PopBool() == PopBool());
                            }
                            else
                            {
                                Push(PopNumber() == PopNumber());
                            }
                            break;
                        }
                        // exch
                        case Operator.Exch:
                        {
                            // Swapping the top two entries is a rotation of two by one.
                            Roll(2, 1);
                            break;
                        }
                        // exp
                        case Operator.Exp:
                        {
                            float right = PopNumber();
                            float left = PopNumber();
                            // Raises the lower operand to the power of the top one: 2 and 3 give
                            // 8.
                            Push((float)Math.Pow(left, right));
                            break;
                        }
                        // false
                        case Operator.False:
                        {
                            Push(false);
                            break;
                        }
                        // floor
                        case Operator.Floor:
                        {
                            Push((float)Math.Floor(PopNumber()));
                            break;
                        }
                        // ge
                        case Operator.Ge:
                        {
                            float right = PopNumber();
                            float left = PopNumber();
                            Push(left >= right);
                            break;
                        }
                        // gt
                        case Operator.Gt:
                        {
                            float right = PopNumber();
                            float left = PopNumber();
                            Push(left > right);
                            break;
                        }
                        // idiv
                        case Operator.Idiv:
                        {
                            float right = PopNumber();
                            float left = PopNumber();
                            // Divides as floats, then truncates toward zero: 7 and 2 give 3, -7
                            // and 2 give -3.
                            Push((float)(int)(left/right));
                            break;
                        }
                        // index
                        case Operator.Index:
                        {
                            // The depth is popped first, so depth 0 then refers to the entry that
                            // lay below it.
                            Index((int)PopNumber());
                            break;
                        }
                        // le
                        case Operator.Le:
                        {
                            float right = PopNumber();
                            float left = PopNumber();
                            Push(left <= right);
                            break;
                        }
                        // ln
                        case Operator.Ln:
                        {
                            // Natural logarithm; 0 gives negative infinity and a negative number
                            // gives NaN.
                            Push((float)Math.Log(PopNumber()));
                            break;
                        }
                        // log
                        case Operator.Log:
                        {
                            // Base-10 logarithm: 100 gives 2.
                            Push((float)Math.Log10(PopNumber()));
                            break;
                        }
                        // lt
                        case Operator.Lt:
                        {
                            float right = PopNumber();
                            float left = PopNumber();
                            Push(left < right);
                            break;
                        }
                        // mod
                        case Operator.Mod:
                        {
                            // Integer remainder with the sign of the dividend: -7 and 3 give -1; a
                            // divisor that truncates to 0 throws DivideByZeroException.
                            int right = (int)PopNumber();
                            int left = (int)PopNumber();
                            Push((float)(left % right));
                            break;
                        }
                        // mul
                        case Operator.Mul:
                        {
                            float right = PopNumber();
                            float left = PopNumber();
                            Push(left * right);
                            break;
                        }
                        // ne
                        case Operator.Ne:
                        {
                            // The boolean branch leaves through its own break; numbers compare
                            // with ==, so a NaN operand yields true.
                            if(stackSize > 0 && stack[stackSize-1].Kind == ValueKind.Boolean)
                            {
                                Push(PopBool() != PopBool());
                                break;
                            }
                            float right = PopNumber();
                            float left = PopNumber();
                            Push(!(left == right));
                            break;
                        }
                        // neg
                        case Operator.Neg:
                        {
                            Push(-PopNumber());
                            break;
                        }
                        // not
                        case Operator.Not:
                        {
                            if(stackSize > 0 && stack[stackSize-1].Kind == ValueKind.Boolean)
                            {
                                Push(!PopBool());
                            }
                            else
                            {
                                // Numbers get a bitwise complement after truncation to int: 5
                                // gives -6.
                                Push((float)~(int)PopNumber());
                            }
                            break;
                        }
                        // or
                        case Operator.Or:
                        {
                            // Same kind test as for and: 6 and 3 give 7.
                            if(stackSize > 0 && stack[stackSize-1].Kind == ValueKind.Boolean)
                            {
                                Push(PopBool() || PopBool());
                            }
                            else
                            {
                                int right = (int)PopNumber();
                                int left = (int)PopNumber();
                                Push((float)(left | right));
                            }
                            break;
                        }
                        // pop top item
                        case Operator.Pop:
                        {
                            // Drops the top entry if there is one; an empty stack stays as it is.
                            if(!WouldUnderflow(1))
                                stackSize--;
                            break;
                        }
                        // roll
                        case Operator.Roll:
                        {
                            // The shift is on top and the count below it.
                            int shift = (int)PopNumber();
                            int count = (int)PopNumber();
                            Roll(count, shift);
                            break;
                        }
                        // round
                        case Operator.Round:
                        {
                            // Math.Round sends halves to the nearest even number: 2.5 gives 2 and
                            // 3.5 gives 4.
                            Push((float)Math.Round(PopNumber()));
                            break;
                        }
                        // sin
                        case Operator.Sin:
                        {
                            float angle = PopNumber();
                            // Degrees as for cos: 30 gives 0.5.
                            Push((float)Math.Sin(angle*Math.PI/180));
                            break;
                        }
                        // sqrt
                        case Operator.Sqrt:
                        {
                            // A negative operand gives NaN.
                            Push((float)Math.Sqrt(PopNumber()));
                            break;
                        }
                        // sub
                        case Operator.Sub:
                        {
                            float right = PopNumber();
                            float left = PopNumber();
                            Push(left-right);
                            break;
                        }
                        // true
                        case Operator.True:
                        {
                            Push(true);
                            break;
                        }
                        // truncate
                        case Operator.Truncate:
                        {
                            // Drops the fraction but keeps a float: -3.7 gives -3.
                            Push((float)Math.Truncate(PopNumber()));
                            break;
                        }
                        // xor
                        case Operator.Xor:
                        {
                            // 6 and 3 give 5; booleans give true when they differ.
                            if(stackSize > 0 && stack[stackSize-1].Kind == ValueKind.Boolean)
                            {
                                Push(PopBool() ^ PopBool());
                            }
                            else
                            {
                                int right = (int)PopNumber();
                                int left = (int)PopNumber();
                                Push((float)(left ^ right));
                            }
                            break;
                        }
                    }
                    break;
                }
                default:
                {
                    // Any other Operation value is skipped one slot at a time.
                    position++;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Runs the program once for one input vector and returns fcn outputs. stack, stackSize and
    /// position are instance fields reset here, so each call starts clean but one instance can
    /// serve only one evaluation at a time.
    /// </summary>
    public override float[] Evaluate(float[] input)
    {
        float[] output = new float[fcn];
        stackSize = 0;
        position = 0;
        stack = new StackValue[100];
        for(int i=0; i<fcm; i++)
        {
            // Inputs are pushed in order, each first passed through MappingBase.fcs with its row
            // of fco, so input 0 ends deepest; input needs at least fcm entries.
            Push(MappingBase.fcs(input[i], fco[i,0], fco[i,1]));
        }
        Execute();
        // Outputs are popped from the top, so with fcn 2 and stack [x y] output 1 comes from y and
        // output 0 from x; if the stack runs short, the remaining outputs get fcs applied to 0.
        for(int i=fcn-1; i>=0; i--)
        {
            output[i] = MappingBase.fcs(PopNumber(), fcp[i,0], fcp[i,1]);
        }
        return output;
    }

    /// <summary>
    /// Number is 0, so a zero-filled Instruction reads as the constant 0.
    /// </summary>
    private enum InstructionKind : byte
    {
        Number = 0,
        Function = 1,
        If = 2,
        IfElse = 3,
        Return = 4
    }

    /// <summary>
    /// Values are indexes into OperatorNames and must stay in that table's order.
    /// </summary>
    private enum Operator : byte
    {
        Abs = 0,
        Add = 1,
        Atan = 2,
        Ceiling = 3,
        Cos = 4,
        Cvi = 5,
        Cvr = 6,
        Div = 7,
        Exp = 8,
        Floor = 9,
        Idiv = 10,
        Ln = 11,
        Log = 12,
        Mod = 13,
        Mul = 14,
        Neg = 15,
        Round = 16,
        Sin = 17,
        Sqrt = 18,
        Sub = 19,
        Truncate = 20,
        And = 21,
        Bitshift = 22,
        Eq = 23,
        False = 24,
        Ge = 25,
        Gt = 26,
        Le = 27,
        Lt = 28,
        Ne = 29,
        Not = 30,
        Or = 31,
        True = 32,
        Xor = 33,
        Copy = 34,
        Dup = 35,
        Exch = 36,
        Index = 37,
        Pop = 38,
        Roll = 39
    }

    /// <summary>
    /// Tells which overlapping field of a StackValue holds the value.
    /// </summary>
    private enum ValueKind : byte
    {
        Number = 0,
        Boolean = 1
    }

    /// <summary>
    /// Number, Function and JumpTarget share offset 1 and EndTarget sits at offset 3, overlapping
    /// the upper bytes of Number. Sharing works because each kind reads only its own fields: Number
    /// uses Number, Function uses Function, If uses EndTarget and IfElse uses both targets.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    private struct Instruction
    {
        [FieldOffset(0)]
        public InstructionKind Operation;
        [FieldOffset(1)]
        public float Number;
        [FieldOffset(1)]
        public Operator Function;
        [FieldOffset(1)]
        public ushort JumpTarget;
        [FieldOffset(3)]
        public ushort EndTarget;
    }
    /// <summary>
    /// Number and Flag share offset 1, so only the field matching Kind holds a meaningful value.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    private struct StackValue
    {
        [FieldOffset(0)]
        public ValueKind Kind;
        [FieldOffset(1)]
        public float Number;
        [FieldOffset(1)]
        public bool Flag;
    }
}
