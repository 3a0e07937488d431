using System;
using System.Text;

/// <summary>
/// A growable byte string: wst holds the bytes and wsu how many of them are in use. Text is
/// stored as UTF-8. The HTML converter reads and rewrites markup through it byte by byte.
/// </summary>
internal sealed class TextBuffer2
{
    internal byte[] wst;
    internal int wsu;

    internal TextBuffer2()
        : this(256)
    {
    }

    internal TextBuffer2(int capacity)
    {
        // One spare byte stays zero past the end, so the look-ahead of the scanners reads 0 there.
        wst = new byte[Math.Max(capacity, 1) + 1];
        wsu = 0;
    }

    internal TextBuffer2(string text)
        : this(text == null ? 0 : text.Length + 16)
    {
        wsw(text);
    }

    /// <summary>The bytes (the same array as wst).</summary>
    internal byte[] Data
    {
        get { return wst; }
    }

    /// <summary>The bytes (the same array as wst).</summary>
    internal byte[] Buffer
    {
        get { return wst; }
    }

    /// <summary>The count of bytes in use (wsu); setting it cuts the text.</summary>
    internal int Length
    {
        get { return wsu; }
        set { wsu = value; }
    }

    private void EnsureCapacity(int length)
    {
        // The look-ahead of the scanners reads up to a dozen bytes past the end, so the array is
        // kept that much longer, and those bytes are zero.
        int needed = length + 16;
        if (needed > wst.Length)
        {
            byte[] grown = new byte[Math.Max(needed, wst.Length * 2)];
            System.Buffer.BlockCopy(wst, 0, grown, 0, wsu);
            wst = grown;
        }
    }

    /// <summary>Empties the buffer.</summary>
    internal void akku()
    {
        Array.Clear(wst, 0, wsu);
        wsu = 0;
    }

    internal void Reset()
    {
        akku();
    }

    internal void Clear()
    {
        akku();
    }

    /// <summary>The text of the buffer, decoded from UTF-8.</summary>
    internal string akkw()
    {
        return Encoding.UTF8.GetString(wst, 0, wsu);
    }

    public override string ToString()
    {
        return akkw();
    }

    /// <summary>Appends one byte.</summary>
    internal void wsw(byte value)
    {
        EnsureCapacity(wsu + 1);
        wst[wsu++] = value;
    }

    /// <summary>Appends text as UTF-8; null appends nothing.</summary>
    internal void wsw(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return;
        }
        byte[] bytes = Encoding.UTF8.GetBytes(text);
        EnsureCapacity(wsu + bytes.Length);
        System.Buffer.BlockCopy(bytes, 0, wst, wsu, bytes.Length);
        wsu += bytes.Length;
    }

    /// <summary>Appends the bytes of another buffer.</summary>
    internal void wsw(TextBuffer2 other)
    {
        if (other != null)
        {
            wsw(other, 0, other.wsu);
        }
    }

    /// <summary>Appends count bytes of other from start (cut to what other holds).</summary>
    internal void wsw(TextBuffer2 other, int start, int count)
    {
        if (start < 0)
        {
            count += start;
            start = 0;
        }
        if (start + count > other.wsu)
        {
            count = other.wsu - start;
        }
        if (count <= 0)
        {
            return;
        }
        EnsureCapacity(wsu + count);
        System.Buffer.BlockCopy(other.wst, start, wst, wsu, count);
        wsu += count;
    }

    /// <summary>Removes count bytes from start; the tail moves left.</summary>
    internal void wsw(int start, int count)
    {
        if (start < 0 || start >= wsu || count <= 0)
        {
            return;
        }
        if (start + count > wsu)
        {
            count = wsu - start;
        }
        System.Buffer.BlockCopy(wst, start + count, wst, start, wsu - start - count);
        Array.Clear(wst, wsu - count, count);
        wsu -= count;
    }

    /// <summary>
    /// The position of text when it starts before limit, or -1. The comparison ignores ASCII case.
    /// </summary>
    internal int wsw(string text, int limit)
    {
        int index = IndexOf(text, 0, true);
        return index >= 0 && index < limit ? index : -1;
    }

    /// <summary>Replaces every occurrence of oldText by newText.</summary>
    internal void wsw(string oldText, string newText)
    {
        if (string.IsNullOrEmpty(oldText))
        {
            return;
        }
        string text = akkw();
        akku();
        wsw(text.Replace(oldText, newText ?? string.Empty));
    }

    internal void Append(string text)
    {
        wsw(text);
    }

    internal void Append(byte value)
    {
        wsw(value);
    }

    internal void Append(TextBuffer2 other)
    {
        wsw(other);
    }

    internal void Append(TextBuffer2 other, int start, int count)
    {
        wsw(other, start, count);
    }

    internal void Write(string text)
    {
        wsw(text);
    }

    internal void Write(byte value)
    {
        wsw(value);
    }

    /// <summary>Inserts the bytes of other at position.</summary>
    internal void wsx(TextBuffer2 other, int position)
    {
        if (position < 0)
        {
            position = 0;
        }
        if (position > wsu)
        {
            position = wsu;
        }
        int count = other.wsu;
        byte[] inserted = new byte[count];
        System.Buffer.BlockCopy(other.wst, 0, inserted, 0, count);
        EnsureCapacity(wsu + count);
        System.Buffer.BlockCopy(wst, position, wst, position + count, wsu - position);
        System.Buffer.BlockCopy(inserted, 0, wst, position, count);
        wsu += count;
    }

    /// <summary>The position of text at or after start, or -1 (case-sensitive).</summary>
    internal int wsx(int start, string text)
    {
        return IndexOf(text, start, false);
    }

    /// <summary>Replaces the content by count bytes of other from start.</summary>
    internal void wsx(TextBuffer2 other, int start, int count)
    {
        TextBuffer2 copy = new TextBuffer2(count);
        copy.wsw(other, start, count);
        akku();
        wsw(copy);
    }

    /// <summary>The position of text, ignoring ASCII case, or -1.</summary>
    internal int wsy(string text)
    {
        return IndexOf(text, 0, true);
    }

    /// <summary>The position of text (case-sensitive), or -1.</summary>
    internal int akla(string text)
    {
        return IndexOf(text, 0, false);
    }

    internal int IndexOf(string text)
    {
        return akla(text);
    }

    /// <summary>Compares the content with text byte by byte: 0 when equal.</summary>
    internal int wsz(string text)
    {
        return Compare(text, false);
    }

    internal int CompareText(string text)
    {
        return wsz(text);
    }

    internal int CompareOrdinal(string text)
    {
        return wsz(text);
    }

    /// <summary>Compares the content with text ignoring ASCII case: 0 when equal.</summary>
    internal int akld(string text)
    {
        return Compare(text, true);
    }

    internal int CompareIgnoreCase(string text)
    {
        return akld(text);
    }

    private static byte Fold(byte value)
    {
        return value >= (byte)'A' && value <= (byte)'Z' ? (byte)(value + 32) : value;
    }

    private int Compare(string text, bool ignoreCase)
    {
        byte[] other = Encoding.UTF8.GetBytes(text ?? string.Empty);
        int length = Math.Min(wsu, other.Length);
        for (int i = 0; i < length; i++)
        {
            byte a = ignoreCase ? Fold(wst[i]) : wst[i];
            byte b = ignoreCase ? Fold(other[i]) : other[i];
            if (a != b)
            {
                return a < b ? -1 : 1;
            }
        }
        return wsu == other.Length ? 0 : (wsu < other.Length ? -1 : 1);
    }

    private int IndexOf(string text, int start, bool ignoreCase)
    {
        byte[] pattern = Encoding.UTF8.GetBytes(text ?? string.Empty);
        if (pattern.Length == 0)
        {
            return -1;
        }
        for (int i = Math.Max(start, 0); i + pattern.Length <= wsu; i++)
        {
            int k = 0;
            while (k < pattern.Length && (ignoreCase ? Fold(wst[i + k]) == Fold(pattern[k]) : wst[i + k] == pattern[k]))
            {
                k++;
            }
            if (k == pattern.Length)
            {
                return i;
            }
        }
        return -1;
    }
}
