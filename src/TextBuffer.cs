using System;

/// <summary>
/// A growable run of characters that the writers fill piece by piece and then write out whole:
/// GetBuffer() (also aidc()) is the character array and GetLength() (also lff()) how many of its
/// characters are in use.
/// </summary>
internal sealed class TextBuffer
{
    private char[] chars;
    private int length;

    internal TextBuffer()
        : this(256)
    {
    }

    internal TextBuffer(int capacity)
    {
        chars = new char[Math.Max(capacity, 1)];
    }

    private void Grow(int needed)
    {
        if (needed > chars.Length)
        {
            char[] grown = new char[Math.Max(needed, chars.Length * 2)];
            Array.Copy(chars, grown, length);
            chars = grown;
        }
    }

    internal void Append(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return;
        }
        Grow(length + text.Length);
        text.CopyTo(0, chars, length, text.Length);
        length += text.Length;
    }

    internal void Append(char value)
    {
        Grow(length + 1);
        chars[length++] = value;
    }

    internal void Append(TextBuffer other)
    {
        Grow(length + other.length);
        Array.Copy(other.chars, 0, chars, length, other.length);
        length += other.length;
    }

    /// <summary>Appends text (as Append).</summary>
    internal void lff(string text)
    {
        Append(text);
    }

    internal void lff(char value)
    {
        Append(value);
    }

    /// <summary>The count of characters in use.</summary>
    internal int lff()
    {
        return length;
    }

    internal int GetLength()
    {
        return length;
    }

    /// <summary>The character array (valid up to GetLength()).</summary>
    internal char[] GetBuffer()
    {
        return chars;
    }

    internal char[] aidc()
    {
        return chars;
    }

    internal void Clear()
    {
        length = 0;
    }

    public override string ToString()
    {
        return new string(chars, 0, length);
    }
}
