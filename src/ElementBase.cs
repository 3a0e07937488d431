using System.Collections.Generic;

/// <summary>
/// The geometry of a shape: a preset shape (SolidFill, with its adjustment values) or custom
/// paths (GeometryCollection). Changing the kind puts a new geometry in the shape.
/// </summary>
internal abstract partial class ElementBase
{
    private readonly Shape2 owner;
    private readonly Dictionary<string, double> values;

    internal ElementBase(Shape2 owner)
        : this(owner, new Dictionary<string, double>())
    {
    }

    internal ElementBase(Shape2 owner, Dictionary<string, double> values)
    {
        this.owner = owner;
        this.values = values;
    }

    /// <summary>
    /// The shape of the geometry.
    /// </summary>
    internal Shape2 kol
    {
        get { return owner; }
    }

    internal Dictionary<string, double> kom
    {
        get { return values; }
    }

    /// <summary>
    /// The adjustment values of the geometry, by name.
    /// </summary>
    public Dictionary<string, double> aiaz()
    {
        return values;
    }

    /// <summary>
    /// True for a preset shape.
    /// </summary>
    public bool aiba()
    {
        return this is SolidFill;
    }

    /// <summary>
    /// Makes the shape's geometry the preset of the kind.
    /// </summary>
    public void kon(FillOrigin kind)
    {
        owner.SetFill(new SolidFill(owner, kind));
    }

    /// <summary>
    /// Makes the shape's geometry custom paths (none yet).
    /// </summary>
    public void aibb()
    {
        owner.SetFill(new GeometryCollection(owner));
    }

    /// <summary>
    /// The custom paths of the shape, made custom first where it was a preset.
    /// </summary>
    public GeometryCollection GetPaths()
    {
        if (!(owner.GetFill() is GeometryCollection))
            aibb();
        return (GeometryCollection)owner.GetFill();
    }
}
