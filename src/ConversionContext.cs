using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// The colour table of a converted document: each colour as six hex digits "rrggbb", numbered
/// from 0 in the order they were first used.
/// </summary>
internal sealed class ConversionContext
{
    private readonly List<string> colors = new List<string>();

    internal int GetCount()
    {
        return colors.Count;
    }

    internal string this[int index]
    {
        get { return colors[index]; }
    }

    /// <summary>The index of the colour, added at the end when it is new.</summary>
    internal int IndexOf(Color color)
    {
        string hex = color.R.ToString("x2") + color.G.ToString("x2") + color.B.ToString("x2");
        int index = colors.IndexOf(hex);
        if (index < 0)
        {
            colors.Add(hex);
            index = colors.Count - 1;
        }
        return index;
    }
}
