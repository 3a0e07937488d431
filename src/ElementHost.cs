using System.Collections.Generic;
using System.Drawing;
using System.IO;

/// <summary>
/// The pictures of a sheet's drawing as the workbook's callers see them (IWorksheet): a ColorBinding
/// for each picture shape, from 1; opening a picture adds it to the drawing.
/// </summary>
internal sealed class ElementHost : IWorksheet
{
    private readonly ChunkOwner owner;

    private readonly List<ColorBinding> pictures = new List<ColorBinding>();

    public ElementHost(ChunkOwner owner)
    {
        this.owner = owner;
    }

    /// <summary>Takes a picture shape of the drawing (once).</summary>
    public ColorBinding pfc(IColorSource picture)
    {
        foreach (ColorBinding held in pictures)
        {
            if (held.GetDevice() == picture)
            {
                return held;
            }
        }
        ColorBinding binding = new ColorBinding(picture, this);
        pictures.Add(binding);
        return binding;
    }

    /// <summary>A picture is deleted: it leaves the pictures and the drawing.</summary>
    public void pfc(ElementAdapter picture)
    {
        ColorBinding binding = picture as ColorBinding;
        if (binding != null && pictures.Remove(binding))
        {
            owner.AddShape(picture.GetDevice());
        }
    }

    [System.Runtime.CompilerServices.IndexerName("Shapes")]
    public ElementBase3 this[int index]
    {
        get { return index >= 1 && index <= pictures.Count ? pictures[index - 1] : null; }
    }

    public int GetCount()
    {
        return pictures.Count;
    }

    public IShape Open(string path)
    {
        IColorSource picture = owner.LoadImageFromPath(path);
        return picture == null ? null : pfc(picture);
    }

    public IShape OpenStream(Stream stream)
    {
        IColorSource picture = owner.LoadImageFromStream(stream);
        return picture == null ? null : pfc(picture);
    }

    public IShape OpenBitmap(Bitmap bitmap)
    {
        IColorSource picture = owner.LoadImageFromBitmap(bitmap);
        return picture == null ? null : pfc(picture);
    }
}
