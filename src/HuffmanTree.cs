/// <summary>
/// Decodes the codes of one compressed DEFLATE block (RFC 1951) into Inflater's window, through
/// the tables TreeBuilder made. Like Inflater it is a resumable state machine: mzm(inflater,
/// stream, result) returns when input runs out or the window is full, and returns 1 at the end of
/// the block.
/// </summary>
internal sealed class HuffmanTree
{
    /// <summary>
    /// Modes of the state machine. Each call resumes in the stored mode, so a code whose bits have
    /// been read but not yet acted on carries over between calls.
    /// </summary>
    private const int Start = 0;
    private const int Length = 1;
    private const int LengthExtra = 2;
    private const int Distance = 3;
    private const int DistanceExtra = 4;
    private const int Copy = 5;
    private const int Literal = 6;
    private const int Wash = 7;
    private const int End = 8;
    private const int BadCode = 9;

    /// <summary>Entry i has the low i bits set.</summary>
    private static readonly int[] Masks = { 0, 1, 3, 7, 15, 31, 63, 127, 255, 511, 1023, 2047, 4095, 8191, 16383, 32767, 65535 };

    /// <summary>
    /// The current mode. It is kept across calls, together with need, tree, treeIndex, extra,
    /// length, distance and literal.
    /// </summary>
    private int mode;
    /// <summary>
    /// How many bits the next table lookup uses: the first-level width of a table, or the width of
    /// a sub-table after a link.
    /// </summary>
    private int need;
    private int[] tree;
    private int treeIndex;
    /// <summary>
    /// The number of extra bits still to be read for the current length or distance base.
    /// </summary>
    private int extra;
    private int length;
    private int distance;
    private int literal;
    /// <summary>
    /// The first-level lookup widths and the table origins of the literal/length and distance
    /// codes. They are fixed for the whole block.
    /// </summary>
    private readonly int literalBits;
    private readonly int distanceBits;
    private readonly int[] literalTree;
    private readonly int literalIndex;
    private readonly int[] distanceTree;
    private readonly int distanceIndex;

    /// <summary>
    /// Uses tables that start at entry 0 of their arrays.
    /// </summary>
    internal HuffmanTree(int bl, int bd, int[] tl, int[] td, StreamBuffer z)
        : this(bl, bd, tl, 0, td, 0, z)
    {
    }

    /// <summary>
    /// Entries are triples stored in shared int arrays, so each table is given as an array plus a
    /// starting entry index.
    /// </summary>
    internal HuffmanTree(int bl, int bd, int[] tl, int tlIndex, int[] td, int tdIndex, StreamBuffer z)
    {
        mode = Start;
        literalBits = bl;
        distanceBits = bd;
        literalTree = tl;
        literalIndex = tlIndex;
        distanceTree = td;
        distanceIndex = tdIndex;
    }

    /// <summary>Nothing is held beyond the tables, which belong to the inflater.</summary>
    internal void mzm(StreamBuffer z)
    {
    }

    /// <summary>
    /// Writes the locals back before every return, so the inflater and stream resume exactly here.
    /// vxc grows by the bytes consumed: if p went from 10 to 14, vxc grows by 4.
    /// </summary>
    private static void Save(Inflater s, StreamBuffer z, int p, int n, int b, int k, int q)
    {
        s.bitBuffer = b;
        s.bitCount = k;
        z.vxb = n;
        z.vxc += p - z.vxa;
        z.vxa = p;
        s.windowWrite = q;
    }

    /// <summary>
    /// Gives the room left for writing without overrunning unflushed output. Before windowStart,
    /// one slot is kept free; for example, start 100 and q 50 give 49. Otherwise the room runs to
    /// the window's end; for example, size 32768 and q 200 give 32568.
    /// </summary>
    private static int Free(Inflater s, int q)
    {
        return q < s.windowStart ? s.windowStart - q - 1 : s.windowSize - q;
    }

    /// <summary>
    /// Works on local copies of the input position p, the available count n, the bit buffer b, the
    /// bit count k and the write position q. It loops until input runs out, the window stays full,
    /// the block ends or a code is invalid.
    /// </summary>
    internal int mzm(Inflater s, StreamBuffer z, int r)
    {
        int p = z.vxa;
        int n = z.vxb;
        int b = s.bitBuffer;
        int k = s.bitCount;
        int q = s.windowWrite;
        int m = Free(s, q);
        int j;
        int index;
        int e;
        for (;;)
        {
            switch (mode)
            {
            case Start:
                need = literalBits;
                tree = literalTree;
                treeIndex = literalIndex;
                mode = Length;
                goto case Length;
            // Bytes enter the bit buffer above the bits already held, so codes are read from the
            // low bits first, as DEFLATE packs them.
            case Length:
                j = need;
                while (k < j)
                {
                    if (n == 0)
                    {
                        Save(s, z, p, n, b, k, q);
                        return s.FlushWindow(z, r);
                    }
                    // Once a byte has been consumed, the call counts as progress, so r becomes 0.
                    r = 0;
                    n--;
                    b |= (z.vwz[p++] & 255) << k;
                    k += 8;
                }
                // Each table entry is three ints: the operation bits e, the code width, and a
                // value (literal, base or link offset).
                index = (treeIndex + (b & Masks[j])) * 3;
                b = BitOps.admk(b, tree[index + 1]);
                // The code's width is removed from k; any remaining bits stay in b for the next
                // code.
                k -= tree[index + 1];
                e = tree[index];
                // When e is 0, the entry is a literal byte.
                if (e == 0)
                {
                    literal = tree[index + 2];
                    mode = Literal;
                    break;
                }
                // When bit 16 is set, the value is a length base and e & 15 extra bits follow it.
                if ((e & 16) != 0)
                {
                    extra = e & 15;
                    length = tree[index + 2];
                    mode = LengthExtra;
                    break;
                }
                if ((e & 64) == 0)
                {
                    // A link: the sub-table starts the stored offset past this entry's table.
                    need = e;
                    // index / 3 equals treeIndex plus the looked-up bits. For example, treeIndex
                    // 0, low bits 300 and a stored value 12 give a sub-table at entry 312.
                    treeIndex = index / 3 + tree[index + 2];
                    break;
                }
                // When bit 32 is set and bit 64 too, the entry is the end-of-block code.
                if ((e & 32) != 0)
                {
                    mode = Wash;
                    break;
                }
                mode = BadCode;
                z.vxh = "invalid literal/length code";
                r = -3;
                Save(s, z, p, n, b, k, q);
                return s.FlushWindow(z, r);
            case LengthExtra:
                j = extra;
                while (k < j)
                {
                    if (n == 0)
                    {
                        Save(s, z, p, n, b, k, q);
                        return s.FlushWindow(z, r);
                    }
                    r = 0;
                    n--;
                    b |= (z.vwz[p++] & 255) << k;
                    k += 8;
                }
                // The extra bits are added to the base. For example, base 11 with one extra bit
                // set gives length 12.
                length += b & Masks[j];
                b = BitOps.admk(b, j);
                k -= j;
                // A length is always followed by a distance code, read from the distance table.
                need = distanceBits;
                tree = distanceTree;
                treeIndex = distanceIndex;
                mode = Distance;
                goto case Distance;
            case Distance:
                j = need;
                while (k < j)
                {
                    if (n == 0)
                    {
                        Save(s, z, p, n, b, k, q);
                        return s.FlushWindow(z, r);
                    }
                    r = 0;
                    n--;
                    b |= (z.vwz[p++] & 255) << k;
                    k += 8;
                }
                index = (treeIndex + (b & Masks[j])) * 3;
                b = BitOps.admk(b, tree[index + 1]);
                k -= tree[index + 1];
                e = tree[index];
                // Distance entries have no literal or end case; only a base with extra bits or a
                // link is accepted.
                if ((e & 16) != 0)
                {
                    extra = e & 15;
                    distance = tree[index + 2];
                    mode = DistanceExtra;
                    break;
                }
                if ((e & 64) == 0)
                {
                    need = e;
                    treeIndex = index / 3 + tree[index + 2];
                    break;
                }
                mode = BadCode;
                z.vxh = "invalid distance code";
                r = -3;
                Save(s, z, p, n, b, k, q);
                return s.FlushWindow(z, r);
            case DistanceExtra:
                j = extra;
                while (k < j)
                {
                    if (n == 0)
                    {
                        Save(s, z, p, n, b, k, q);
                        return s.FlushWindow(z, r);
                    }
                    r = 0;
                    n--;
                    b |= (z.vwz[p++] & 255) << k;
                    k += 8;
                }
                // The distance is finished the same way, by adding the extra bits to its base.
                distance += b & Masks[j];
                b = BitOps.admk(b, j);
                k -= j;
                mode = Copy;
                goto case Copy;
            case Copy:
            {
                // The match starts distance bytes behind the write position, wrapping round the
                // window.
                int f = q - distance;
                // For example, q 5, distance 10 and window size 32768 give f = 32763.
                while (f < 0)
                {
                    f += s.windowSize;
                }
                while (length != 0)
                {
                    // When the window is full, the code first wraps q to 0 if the start has moved.
                    // Otherwise it flushes and retries. If there is still no room, it returns with
                    // length unchanged, so the copy continues on the next call.
                    if (m == 0)
                    {
                        if (q == s.windowSize && s.windowStart != 0)
                        {
                            q = 0;
                            m = Free(s, q);
                        }
                        if (m == 0)
                        {
                            s.windowWrite = q;
                            r = s.FlushWindow(z, r);
                            q = s.windowWrite;
                            m = Free(s, q);
                            if (q == s.windowSize && s.windowStart != 0)
                            {
                                q = 0;
                                m = Free(s, q);
                            }
                            if (m == 0)
                            {
                                Save(s, z, p, n, b, k, q);
                                return s.FlushWindow(z, r);
                            }
                        }
                    }
                    // The copy runs one byte at a time, so a distance shorter than the length
                    // repeats bytes just written. For example, distance 1 and length 4 repeat one
                    // byte four times.
                    s.window[q++] = s.window[f++];
                    m--;
                    if (f == s.windowSize)
                    {
                        f = 0;
                    }
                    length--;
                }
                mode = Start;
                break;
            }
            case Literal:
                // A literal needs one free byte; the same wrap, flush and return steps apply as
                // for a copy.
                if (m == 0)
                {
                    if (q == s.windowSize && s.windowStart != 0)
                    {
                        q = 0;
                        m = Free(s, q);
                    }
                    if (m == 0)
                    {
                        s.windowWrite = q;
                        r = s.FlushWindow(z, r);
                        q = s.windowWrite;
                        m = Free(s, q);
                        if (q == s.windowSize && s.windowStart != 0)
                        {
                            q = 0;
                            m = Free(s, q);
                        }
                        if (m == 0)
                        {
                            Save(s, z, p, n, b, k, q);
                            return s.FlushWindow(z, r);
                        }
                    }
                }
                r = 0;
                s.window[q++] = (byte)literal;
                m--;
                mode = Start;
                break;
            // The bit fill may have read a whole byte past the block's last code. That byte is
            // handed back to the input by moving p back and n forward.
            case Wash:
                // A whole byte still in the bit buffer belongs to what follows the block.
                if (k > 7)
                {
                    k -= 8;
                    n++;
                    p--;
                }
                s.windowWrite = q;
                r = s.FlushWindow(z, r);
                q = s.windowWrite;
                m = Free(s, q);
                // If flushing has not drained the window, the call returns and re-enters Wash
                // later. End is reached only when everything written has been flushed.
                if (s.windowStart != s.windowWrite)
                {
                    Save(s, z, p, n, b, k, q);
                    return s.FlushWindow(z, r);
                }
                mode = End;
                goto case End;
            case End:
                r = 1;
                Save(s, z, p, n, b, k, q);
                return s.FlushWindow(z, r);
            // BadCode persists, so every later call keeps returning -3.
            case BadCode:
                r = -3;
                Save(s, z, p, n, b, k, q);
                return s.FlushWindow(z, r);
            // A mode outside the known range gives -2.
            default:
                r = -2;
                Save(s, z, p, n, b, k, q);
                return s.FlushWindow(z, r);
            }
        }
    }
}
