using System.Collections.Generic;

/// <summary>
/// The shapes of a drawing or of a group, in drawing order. The drawing's list also holds the
/// conversion from a size in points to an anchor in cells (ConversionHandler), which shapes place
/// themselves with, and the callback that moves an anchor by a distance (GeometryCallback).
/// </summary>
internal sealed class ShapeList
{
    private readonly List<Device> shapes = new List<Device>();

    private readonly ConversionHandler converter;

    private readonly GeometryCallback mover;

    public ShapeList(ConversionHandler converter, GeometryCallback mover)
    {
        this.converter = converter;
        this.mover = mover;
    }

    public ConversionHandler GetConverter()
    {
        return converter;
    }

    public GeometryCallback GetMover()
    {
        return mover;
    }

    /// <summary>The number of shapes.</summary>
    public int oad()
    {
        return shapes.Count;
    }

    /// <summary>The shape at index (from 0).</summary>
    public Device this[int index]
    {
        get { return shapes[index]; }
    }

    /// <summary>Adds a shape (no shape, as a parse that dropped one hands over, adds nothing).</summary>
    public void oad(Device shape)
    {
        if (shape != null)
        {
            shapes.Add(shape);
        }
    }

    /// <summary>The shape whose object has that id, in the groups too, or null.</summary>
    public Device FindById(ushort id)
    {
        foreach (Device shape in shapes)
        {
            if (shape.ahzt() == id)
            {
                return shape;
            }
            GroupShape group = shape as GroupShape;
            Device found = group == null ? null : group.ahlq().FindById(id);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>Takes a shape out of the list, or out of the group that holds it.</summary>
    public void Remove(Device shape)
    {
        if (shapes.Remove(shape))
        {
            return;
        }
        foreach (Device other in shapes)
        {
            GroupShape group = other as GroupShape;
            if (group != null)
            {
                group.ahlq().Remove(shape);
            }
        }
    }

    /// <summary>The bytes of the shapes' Office Drawing records.</summary>
    public int oae()
    {
        int size = 0;
        foreach (Device shape in shapes)
        {
            size += shape.GetEscherSize();
        }
        return size;
    }

    /// <summary>The number of shapes, those in groups and the groups included.</summary>
    public int oaf()
    {
        int count = 0;
        foreach (Device shape in shapes)
        {
            count += shape.CountShapes();
        }
        return count;
    }

    /// <summary>
    /// Writes the shapes after the drawing's own records in builder (an MSODRAWING record being
    /// filled): each one's records, its OBJ record and its text; the last drawing record goes out
    /// at the end.
    /// </summary>
    public void oad(RecordBuilder builder, RecordWriter writer, bool encode)
    {
        RecordBuilder current = builder;
        foreach (Device shape in shapes)
        {
            shape.WriteRecords(ref current, writer, encode);
        }
        Device.Flush(ref current, writer);
    }
}
