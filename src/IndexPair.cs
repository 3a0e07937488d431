/*
 * Equality key holding either two ints or two longs, depending on which constructor ran; the
 * unused pair stays zero.
 */
using System.Security.Cryptography;
using System.Windows.Media.Effects;

internal sealed class IndexPair
{
    private int firstInt;
    private int secondInt;
    private long firstLong;
    private long secondLong;

    public int GetSecondInt()
    {
        return this.secondInt;
    }

    public int GetFirstInt()
    {
        return this.firstInt;
    }

    public long GetSecondLong()
    {
        return this.secondLong;
    }

    public long GetFirstLong()
    {
        return this.firstLong;
    }

    public IndexPair(int first, int second)
    {
        this.firstInt = first;
        this.secondInt = second;
    }

    public IndexPair(long first, long second)
    {
        this.firstLong = first;
        this.secondLong = second;
    }

    /// <summary>
    /// Compares all four fields, so new IndexPair(1, 2) and new IndexPair(1L, 2L) are not equal.
    /// </summary>
    public override bool Equals(object obj)
    {
        IndexPair other = obj as IndexPair;
        return other != null && other.secondInt == this.secondInt && other.firstInt == this.firstInt && other.secondLong == this.secondLong && other.firstLong == this.firstLong;
    }

    /// <summary>
    /// XOR of the four hashes agrees with Equals, though (1, 2) and (2, 1) hash alike.
    /// </summary>
    public override int GetHashCode()
    {
        return this.secondInt.GetHashCode() ^ (this.firstInt.GetHashCode() ^ this.secondLong.GetHashCode() ^ this.firstLong.GetHashCode());
    }
}
