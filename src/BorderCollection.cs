using System.Collections.Generic;
using SautinSoft.Document;

/// <summary>
/// The borders of one format (table, cell or paragraph), one Alignment4 per side. The sides it
/// holds are fixed when it is made (a table holds the six sides of All, a cell also the two
/// diagonals); setting a side it does not hold does nothing. A side that was never set has no
/// value.
/// </summary>
internal sealed class BorderCollection
{
    /// <summary>
    /// The format that owns these borders, set by the format when it takes the collection.
    /// </summary>
    internal FormatBase tqs;

    private readonly ElementKind3 sides;
    private readonly Alignment4?[] borders = new Alignment4?[8];

    public BorderCollection(ElementKind3 sides)
    {
        this.sides = sides;
    }

    private static ElementKind3 Bit(SingleBorderType type)
    {
        return (ElementKind3)(1 << (int)type);
    }

    /// <summary>
    /// The sides this collection holds, from Left to DiagonalUp.
    /// </summary>
    public IEnumerable<SingleBorderType> GetBorderTypes()
    {
        for (int i = 0; i < borders.Length; i++)
        {
            if ((sides & Bit((SingleBorderType)i)) != 0)
                yield return (SingleBorderType)i;
        }
    }

    public Alignment4? GetBorder(SingleBorderType type)
    {
        return borders[(int)type];
    }

    public void SetBorder(SingleBorderType type, Alignment4 border)
    {
        if ((sides & Bit(type)) != 0)
            borders[(int)type] = border;
    }

    /// <summary>
    /// Sets every side named in the mask that this collection holds to the same line.
    /// </summary>
    public void SetBorder(ElementKind3 mask, DashStyle3 style, Color2 color, double width, double space)
    {
        Alignment4 border = new Alignment4(style, color, width, space);
        foreach (SingleBorderType type in GetBorderTypes())
        {
            if ((mask & Bit(type)) != 0)
                borders[(int)type] = border;
        }
    }

    public void SetBorder(ElementKind3 mask, DashStyle3 style, Color2 color, double width)
    {
        SetBorder(mask, style, color, width, 0d);
    }

    /// <summary>
    /// All eight sides indexed by SingleBorderType; a side that is unset or not held is Empty.
    /// </summary>
    internal Alignment4[] ajrf()
    {
        Alignment4[] result = new Alignment4[borders.Length];
        for (int i = 0; i < borders.Length; i++)
            result[i] = borders[i].GetValueOrDefault();
        return result;
    }

    /// <summary>
    /// Unsets every side.
    /// </summary>
    internal void ajrh()
    {
        for (int i = 0; i < borders.Length; i++)
            borders[i] = null;
    }

    /// <summary>
    /// A copy with the same sides and values and no owner.
    /// </summary>
    internal BorderCollection ajri()
    {
        BorderCollection copy = new BorderCollection(sides);
        borders.CopyTo(copy.borders, 0);
        return copy;
    }
}
