using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using PictureFormat = SautinSoft.Document.Drawing.PictureFormat;

/// <summary>
/// Holds the bytes of a picture together with its format
/// </summary>
internal sealed class PictureData
{
    #region Fields

    // buffer
    private byte[] m_buff;

    // measure unit
    private MeasureUnit m_imageFormat;

    private PictureFormat m_imgFormat;          // Format of image (JPEG, PNG,...) 
    private string m_imgName; // Name of image file

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool m_readContentFlag = false;

    #endregion Fields

    #region Constructors

    /// <summary>
    /// constructor 
    /// </summary>
    private PictureData()
    {
        m_imageFormat = MeasureUnit.Point;
        m_buff = new byte[0];
        m_imgName = string.Empty;
    }

    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="buff">buffer holding the image</param>
    /// <param name="imgFormat">format of image</param>
    internal PictureData(byte[] buff, PictureFormat imgFormat) : this()
    {
        m_buff = buff;
        m_imgFormat = imgFormat;
    }

    #endregion Constructors

    #region Accessors

    /// <summary>
    /// return format of image (jpeg, gif or TIFF)
    /// </summary>
    /// <returns>format of image</returns>
    public PictureFormat GetFormat()
    {
        return m_imgFormat;
    }

    /// <summary>
    /// return name of image file
    /// WARNING filename might be empty depending on how the image was loaded
    /// </summary>
    /// <returns>name of image</returns>
    public string GetFileName()
    {
        return m_imgName;
    }

    /// <summary>
    /// Check if a file name is set
    /// </summary>
    public bool HasFileName()
    {
        return !string.IsNullOrWhiteSpace(m_imgName);
    }

    internal bool GetModified()
    {
        return m_readContentFlag;
    }

    internal void SetModified(bool value)
    {
        m_readContentFlag = value;
    }

    /// <summary>
    /// return memeory as a stream
    /// </summary>
    /// <returns>memory as a stream</returns>
    public MemoryStream OpenStream()
    {
        return new MemoryStream(m_buff, false);
    }

    /// <summary>
    /// return the whole memory as buffer for the particular image
    /// </summary>
    /// <returns>buffer of memory</returns>
    public byte[] GetData()
    {
        return m_buff;
    }

    /// <summary>
    /// Measure unit
    /// </summary>
    public MeasureUnit GetMeasureUnit()
    {
        return this.m_imageFormat;
    }

    public void SetMeasureUnit(MeasureUnit value)
    {
        this.m_imageFormat = value;
    }

    #endregion Accessors

    #region Methods

    /// <summary>
    /// Clone this image
    /// </summary>
    /// <returns></returns>
    internal PictureData Clone()
    {
        var tclBuffer = new byte[m_buff.Length];
        m_buff.CopyTo(tclBuffer, 0);
        var imgBakup = new PictureData
        {
            m_imgName = this.m_imgName,
            m_buff = tclBuffer,
            m_imgFormat = this.m_imgFormat,
            m_imageFormat = this.m_imageFormat
        };
        return imgBakup;

    }

    /// <summary>
    /// Size of the image in points, zero when it cannot be read
    /// </summary>
    internal Size2 GetImageSize()
    {
        try
        {
            using (Stream memStream = OpenStream())
            {
                using (Image image = Image.FromStream(memStream))
                {
                    // Pixels divided by dots per inch give inches, and 72 points make an inch; a
                    // 300 px wide image at 150 dpi is 144 points.
                    return new Size2(image.Width / image.HorizontalResolution * 72d, image.Height / image.VerticalResolution * 72d);
                }
            }
        }
        catch
        {
        }
        // Any failure to decode, including an empty buffer, ends up here, so callers must treat a
        // zero size as unreadable data rather than a real size.
        return new Size2(0d, 0d);
    }

    /// <summary>
    /// Crop image
    /// </summary>
    /// <param name="rect">Margins to crop in points</param>
    internal void Crop(Padding rect)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            using (Image image = Image.FromStream(OpenStream()))
            {
                float l, t, r, b;

                double imgWidth = image.Width / image.HorizontalResolution * 72d;
                double imgHeight = image.Height / image.VerticalResolution * 72d;

                l = (float)rect.Left;
                t = (float)rect.Top;
                // The right and bottom margins are taken off the full size in points, so the crop
                // rectangle runs from the left/top margin to the far edges less those margins.
                r = (float)(imgWidth - rect.GetRight());
                b = (float)(imgHeight - rect.GetBottom());


                // Margins that overlap clamp to zero width or height instead of going negative.
                RectangleF rectT = new RectangleF(l, t, Math.Max(0f, r - l), Math.Max(0f, b - t));
                // The points rectangle is turned back into pixels at the source resolution; the
                // cast truncates, so 10.9 pixels becomes 10.
                var crop = new Bitmap((int)((rectT.Width / 72) * image.HorizontalResolution), (int)((rectT.Height / 72) * image.VerticalResolution));

                using (crop)
                {
                    //Set the resolution
                    crop.SetResolution(image.HorizontalResolution, image.VerticalResolution);
                    using (var gfx = Graphics.FromImage(crop))
                    {
                        gfx.CompositingQuality = CompositingQuality.HighQuality;
                        gfx.PageUnit = GraphicsUnit.Point;

                        // A fully transparent fill, so parts the source does not cover stay clear
                        // in formats that keep alpha.
                        gfx.Clear(Color.FromArgb(0, 255, 255, 255));

                        // With PageUnit in points, rectT selects the source region in points and
                        // it is drawn at the origin of the new bitmap.
                        gfx.DrawImage(image, new RectangleF(0, 0, rectT.Width, rectT.Height), new RectangleF(rectT.X / 72f * image.HorizontalResolution, rectT.Y / 72f * image.VerticalResolution, rectT.Width / 72f * image.HorizontalResolution, rectT.Height / 72f * image.VerticalResolution), GraphicsUnit.Pixel);

                    }

                    // Return buffer (data in stream)
                    ImageFormat newImgFormat;
                    // The cropped bitmap keeps the stored format where GDI+ can encode it; any
                    // other format, such as BMP, EMF or WMF, is written as PNG while m_imgFormat
                    // stays unchanged.
                    switch (m_imgFormat)
                    {
                        case PictureFormat.Gif:
                            newImgFormat = ImageFormat.Gif;
                            break;
                        case PictureFormat.Jpeg:
                            newImgFormat = ImageFormat.Jpeg;
                            break;
                        case PictureFormat.Tiff:
                            newImgFormat = ImageFormat.Tiff;
                            break;
                        default:
                            newImgFormat = ImageFormat.Png;
                            break;
                    }
                    crop.Save(ms, newImgFormat);
                }
            }

            // The buffer is replaced only after Save succeeds, so an exception leaves the old
            // picture in place.
            m_buff = ms.ToArray();
        }

    }

    /// <summary>
    /// Resizes the image based on a percentage and stores it as JPEG
    /// </summary>
    /// <param name="percentage">Percentage between 0 and 100</param>
    internal void ConvertToJpeg(int percentage)
    {
        using (Image image = Image.FromStream(OpenStream()))
        {
            // The format is set after the new bytes are stored, so a failure in scaling leaves the
            // buffer and format unchanged.
            m_buff = ImageScaler.adpf(image, percentage);
        }

        m_imgFormat = PictureFormat.Jpeg;
    }

    /// <summary>
    /// This function resamples the image to a new pixel density.
    /// This function changes the size of the image and stores it as PNG
    /// </summary>
    /// <param name="tileSize">The size of the tile</param>
    internal void ResizeToPng(Size2 tileSize)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            using (Image image = Image.FromStream(OpenStream()))
            {
                // Twice the target pixel count and twice the source resolution, so the physical
                // size stays the same at double the detail.
                float f = 2f;
                // Points are converted at 100 pixels per inch and then doubled; a 72 point tile
                // becomes 100 pixels, then 200.
                var w = (float)Math.Round((float)tileSize.Width * 100f / 72d) * f;
                var h = (float)Math.Round((float)tileSize.Height * 100f / 72d) * f;

                using (Bitmap luad = new Bitmap((int)(w), (int)(h)))
                {
                    // Set resolution
                    luad.SetResolution(image.HorizontalResolution * f, image.VerticalResolution * f);
                    var g = Graphics.FromImage(luad);
                    using (g)
                    {
                        g.CompositingQuality = CompositingQuality.HighQuality;
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        g.PageUnit = GraphicsUnit.Pixel;

                        // An opaque white background, so transparent areas of the source turn
                        // white in the PNG.
                        g.Clear(Color.FromArgb(255, 255, 255, 255));

                        g.DrawImage(image, 0, 0, w, h);
                    }
                    luad.Save(ms, ImageFormat.Png);
                }

            }

            m_imgFormat = PictureFormat.Png;
            m_buff = ms.ToArray();
        }
    }

    /// <summary>
    /// Maps a file extension to a format; an unknown extension or a path that cannot be parsed
    /// falls back to PNG.
    /// </summary>
    internal static PictureFormat GetFormatFromExtension(string filePath)
    {
        try
        {
            // Lowercased so that the lookup ignores the case of the extension.
            var extension = Path.GetExtension(filePath).ToLower();
            if (m_extDict.ContainsKey(extension))
                return m_extDict[extension];
        }
        catch
        {

        }

        return PictureFormat.Png;
    }

    #endregion Methods

    #region Parsing Static Memory Commands

    /// <summary>
    /// Parses and returns a new PictureData from a memory stream
    /// </summary>
    /// <param name="memoryStream">Image Memory Stream</param>
    /// <returns></returns>
    internal static PictureData LoadFromStream(Stream memoryStream)
    {
        PictureData helper;
        // A null or empty stream yields an empty picture of unknown format instead of throwing.
        if (memoryStream == null || memoryStream.Length == 0)
        {
            helper = new PictureData(new byte[] { }, PictureFormat.Unknown);
            return helper;
        }

        // The bytes are copied first and the format is then taken from the decoded data, not from
        // any name.
        helper = ParseFromMemory(memoryStream, PictureFormat.Unknown);

        try
        {
            using (Stream MemStream = helper.OpenStream())
            {
                using (Image image = Image.FromStream(MemStream))
                {
                    // Determine the image type
                    ImageFormat rawFormat = image.RawFormat;
                    // MemoryBmp is counted as BMP too, so both map to one format.
                    if (rawFormat.Equals(ImageFormat.Bmp) || rawFormat.Equals(ImageFormat.MemoryBmp))
                    {
                        helper.m_imgFormat = PictureFormat.Bmp;
                    }
                    else if (rawFormat.Equals(ImageFormat.Emf))
                    {
                        helper.m_imgFormat = PictureFormat.Emf;
                    }
                    else if (rawFormat.Equals(ImageFormat.Gif))
                    {
                        helper.m_imgFormat = PictureFormat.Gif;
                    }
                    else if (rawFormat.Equals(ImageFormat.Jpeg))
                    {
                        helper.m_imgFormat = PictureFormat.Jpeg;
                    }
                    else if (rawFormat.Equals(ImageFormat.Png))
                    {
                        helper.m_imgFormat = PictureFormat.Png;
                    }
                    else if (rawFormat.Equals(ImageFormat.Tiff))
                    {
                        helper.m_imgFormat = PictureFormat.Tiff;
                    }
                    else if (rawFormat.Equals(ImageFormat.Wmf))
                    {
                        helper.m_imgFormat = PictureFormat.Wmf;
                    }
                    else
                    {
                        helper.m_imgFormat = PictureFormat.Unknown;
                    }
                }

            }
        }
        catch { }

        return helper;
    }

    /// <summary>
    /// Parses the image from a byte array
    /// </summary>
    /// <param name="cArray">Byte Array</param>
    /// <param name="picFormat">Picture Format</param>
    /// <returns></returns>
    internal static PictureData ParseFromMemory(byte[] cArray, PictureFormat picFormat)
    {
        if (cArray == null || cArray.Length == 0)
        {
            return new PictureData(new byte[] { }, PictureFormat.Unknown);
        }

        return new PictureData(cArray, picFormat);
    }

    /// <summary>
    /// Parses the image from a memory stream
    /// </summary>
    /// <param name="stream">Image stream</param>
    /// <param name="picFormat">Picture format</param>
    /// <returns></returns>
    internal static PictureData ParseFromMemory(Stream stream, PictureFormat picFormat)
    {
        byte[] cArray;
        if (stream is MemoryStream)
        {
            var memStream = stream as MemoryStream;
            // ToArray copies the whole stream whatever its current position.
            cArray = memStream.ToArray();
        }
        else
        {
            cArray = new byte[stream.Length];
            // The whole stream is read from its start, as for a memory stream, looping because Read
            // can return fewer bytes than asked for; streams over 2 GB will not fit the array.
            stream.Position = 0;
            int offset = 0;
            while (offset < cArray.Length)
            {
                int read = stream.Read(cArray, offset, cArray.Length - offset);
                if (read <= 0)
                    break;
                offset += read;
            }
        }

        var bmp = ParseFromMemory(cArray, picFormat);
        return bmp;
    }

    #endregion Parsing Static Memory Commands

    #region Parsing Static File Commands

    /// <summary>
    /// Parse from file, 
    /// Uses FileStream Scheme in opening image to prevent Image locking
    /// </summary>
    /// <param name="filePath">File path of the image</param>
    /// <param name="readContent">Boolean value determining if the file name is kept</param>
    /// <returns></returns>
    internal static PictureData LoadFromFile(string filePath, bool readContent)
    {
        // The file is read into memory and closed at once, so it stays unlocked while the picture
        // is in use.
        using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
        {
            var helper = ParseFromMemory(stream, GetFormatFromExtension(filePath));
            // The path is kept only when readContent is set; otherwise HasFileName returns false.
            if (readContent)
                helper.m_imgName = filePath;

            return helper;
        }
    }

    /// <summary>
    /// Lookup from a lowercased extension to the picture format, used by GetFormatFromExtension.
    /// </summary>
    private static Dictionary<string, PictureFormat> m_extDict = new Dictionary<string, PictureFormat>(8)
    {
        { StringTable.GetString2(1267946282), PictureFormat.Jpeg },
        { StringTable.GetString2(1267802610), PictureFormat.Jpeg },
        { StringTable.GetString2(1267802606), PictureFormat.Gif },
        { StringTable.GetString2(1267802587), PictureFormat.Png },
        { StringTable.GetString2(1267942243), PictureFormat.Tiff },
        { StringTable.GetString2(1267802576), PictureFormat.Emf },
        { StringTable.GetString2(1267802573), PictureFormat.Wmf },
        { StringTable.GetString2(1267802554), PictureFormat.Bmp }
    };


    #endregion Parsing Static File Commands
}
