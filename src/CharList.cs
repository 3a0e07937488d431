using System.Collections.Generic;

/// <summary>
/// Text as a list of characters, to measure and escape it one character at a time.
/// </summary>
internal sealed class CharList
{
    private readonly List<char> items = new List<char>();

    internal void Add(string text)
    {
        if (text != null)
        {
            items.AddRange(text);
        }
    }

    internal void Add(char value)
    {
        items.Add(value);
    }

    internal void Clear()
    {
        items.Clear();
    }

    /// <summary>The count of characters.</summary>
    internal int lfw
    {
        get { return items.Count; }
    }

    internal int Count
    {
        get { return lfw; }
    }

    internal List<char> Items
    {
        get { return items; }
    }

    /// <summary>The characters as a string.</summary>
    internal string aidf()
    {
        return new string(items.ToArray());
    }

    internal string ToText()
    {
        return aidf();
    }
}
