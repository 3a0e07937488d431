using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Cryptography;

/// <summary>
/// The pictures of a workbook's drawing group (its OfficeArtBStoreContainer): each distinct picture
/// once, found by the digest of its bytes. Adding a picture gives its size in points (its pixels
/// at its resolution). Pictures other than JPEG and PNG are kept as PNG.
/// </summary>
internal sealed class BlipStore
{
    private readonly List<ImageData> images = new List<ImageData>();

    public int Count
    {
        get { return images.Count; }
    }

    public ImageData this[int index]
    {
        get { return images[index]; }
    }

    public ImageData gwl(string path, out double width, out double height)
    {
        using (Stream stream = File.OpenRead(path))
        {
            return gwl(stream, path, out width, out height);
        }
    }

    public ImageData gwl(Bitmap bitmap, out double width, out double height)
    {
        using (MemoryStream stream = new MemoryStream())
        {
            bitmap.Save(stream, ImageFormat.Png);
            stream.Position = 0;
            return gwl(stream, null, out width, out height);
        }
    }

    /// <summary>Adds the picture in stream (name is where it came from, or null).</summary>
    public ImageData gwl(Stream stream, string name, out double width, out double height)
    {
        MemoryStream copy = new MemoryStream();
        stream.CopyTo(copy);
        byte[] data = copy.ToArray();
        int kind;
        copy.Position = 0;
        using (Image image = Image.FromStream(copy))
        {
            width = image.Width * 72.0 / (image.HorizontalResolution > 0 ? image.HorizontalResolution : 96);
            height = image.Height * 72.0 / (image.VerticalResolution > 0 ? image.VerticalResolution : 96);
            if (image.RawFormat.Equals(ImageFormat.Jpeg))
            {
                kind = 5;
            }
            else if (image.RawFormat.Equals(ImageFormat.Png))
            {
                kind = 6;
            }
            else
            {
                using (MemoryStream png = new MemoryStream())
                {
                    image.Save(png, ImageFormat.Png);
                    data = png.ToArray();
                }
                kind = 6;
            }
        }
        byte[] digest;
        using (MD5 md5 = MD5.Create())
        {
            digest = md5.ComputeHash(data);
        }
        foreach (ImageData held in images)
        {
            if (held.GetKind() == kind && Convert.ToBase64String(held.GetDigest()) == Convert.ToBase64String(digest))
            {
                return held;
            }
        }
        ImageData added = new ImageData(images.Count, data, kind, digest);
        images.Add(added);
        return added;
    }
}
