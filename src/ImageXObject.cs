/*
 * Writes a picture as a PDF image XObject at most once per writer. WriteTo records the object
 * number in the writer's set, then chooses a path. Data starting with a JPEG marker goes to
 * WriteJpeg, which reads the size and component count from the frame header and embeds the bytes
 * with DCTDecode. Other data is re-encoded as JPEG where the writer's options ask for it, and
 * otherwise goes to WriteSamples. WriteSamples decodes the picture through GDI+ into RGB and alpha
 * bytes, deflates them, and adds a gray soft-mask object only when some pixel is not opaque. Every
 * stream passes through EncryptStream before its /Length is written.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

/// <summary>
/// A picture written as an image XObject: a JPEG as it is (DCTDecode), any other picture as its
/// RGB samples, deflated, with a soft mask where it has transparency. An image several pages use
/// is written once.
/// </summary>
internal sealed class ImageXObject : GraphicsState
{
    private readonly PictureData picture;

    public ImageXObject(int objectNumber, PictureData picture) : base(objectNumber)
    {
        this.picture = picture;
    }

    public override void WriteTo(PdfWriter writer)
    {
        // The number is recorded before any output, so a later call for an image that several
        // pages share returns here.
        if (writer.GetObjectNumbers().Contains(GetObjectNumber()))
        {
            return;
        }
        writer.GetObjectNumbers().Add(GetObjectNumber());
        byte[] data = picture.GetData();
        bool jpeg = IsJpeg(data);
        PlotSettings options = writer.GetOptions();
        // Only non-JPEG data is re-encoded, and only under the IT01 setting, with Angle() as the
        // quality; where ToJpeg returns null, the original bytes go on to WriteSamples.
        if (!jpeg && options != null && options.Layout() == PlotSettings.PictureCompression.IT01)
        {
            data = ToJpeg(data, options.Angle());
            jpeg = data != null;
            data = data ?? picture.GetData();
        }
        if (jpeg)
        {
            WriteJpeg(writer, data);
        }
        else
        {
            WriteSamples(writer, data);
        }
    }

    private static bool IsJpeg(byte[] data)
    {
        // A JPEG starts with the start-of-image marker FF D8.
        return data != null && data.Length > 3 && data[0] == 0xFF && data[1] == 0xD8;
    }

    /// <summary>The picture as a JPEG of the quality (1 … 100); null where it cannot be read.</summary>
    private static byte[] ToJpeg(byte[] data, int quality)
    {
        try
        {
            using (Image image = Image.FromStream(new MemoryStream(data)))
            using (MemoryStream output = new MemoryStream())
            {
                ImageCodecInfo codec = Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == ImageFormat.Jpeg.Guid);
                EncoderParameters parameters = new EncoderParameters(1);
                // The quality is clamped, so 0 gives 1 and 150 gives 100.
                parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)Math.Max(1, Math.Min(100, quality)));
                image.Save(output, codec, parameters);
                return output.ToArray();
            }
        }
        catch (ArgumentException)
        {
            // Image.FromStream throws ArgumentException for data it cannot read as an image; other
            // exceptions propagate.
            return null;
        }
    }

    /// <summary>
    /// The JPEG's size and number of components, from its frame header.
    /// </summary>
    private static void ReadJpegFrame(byte[] data, out int width, out int height, out int components)
    {
        // Where no frame header is found, the size stays 0 by 0 and the component count stays 3,
        // which gives RGB.
        width = height = 0;
        components = 3;
        // Scanning starts after the two-byte start-of-image marker, and any byte other than FF is
        // skipped one at a time.
        int at = 2;
        // Index at + 9, the component count, is the last byte a frame header read needs.
        while (at + 9 < data.Length)
        {
            if (data[at] != 0xFF)
            {
                at++;
                continue;
            }
            int marker = data[at + 1];
            // The segment length is big-endian and counts its own two bytes, so at + 2 + length
            // lands on the next marker; for example, FF E0 00 10 at 2 moves on to 20.
            int length = (data[at + 2] << 8) | data[at + 3];
            // These are the start-of-frame markers C0 to CF, less C4, C8 and CC, which are other
            // segments; after the length come the precision at at + 4, then the height, width and
            // component count.
            if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
            {
                height = (data[at + 5] << 8) | data[at + 6];
                width = (data[at + 7] << 8) | data[at + 8];
                components = data[at + 9];
                return;
            }
            at += 2 + length;
        }
    }

    private void WriteJpeg(PdfWriter writer, byte[] data)
    {
        int width, height, components;
        ReadJpegFrame(data, out width, out height, out components);
        writer.BeginObject(GetObjectNumber());
        writer.BeginDictionary();
        writer.WriteLine("/Type /XObject");
        writer.WriteLine("/Subtype /Image");
        writer.WriteLine("/Width " + width);
        writer.WriteLine("/Height " + height);
        writer.WriteLine("/ColorSpace " + (components == 1 ? "/DeviceGray" : components == 4 ? "/DeviceCMYK" : "/DeviceRGB"));
        // A four-component JPEG is taken as CMYK.
        if (components == 4)
        {
            // Adobe writes CMYK JPEGs inverted.
            writer.WriteLine("/Decode [1 0 1 0 1 0 1 0]");
        }
        writer.WriteLine("/BitsPerComponent 8");
        writer.WriteLine("/Filter /DCTDecode");
        // Encryption comes before /Length so that the length matches the bytes actually written.
        data = writer.EncryptStream(data);
        writer.WriteLine("/Length " + data.Length);
        writer.EndDictionary();
        writer.BeginStream();
        writer.WriteBytes(data, false);
        writer.EndStream();
        writer.EndObject();
    }

    /// <summary>
    /// The picture decoded to RGB samples (and alpha for a soft mask where any pixel is not
    /// opaque), deflated.
    /// </summary>
    private void WriteSamples(PdfWriter writer, byte[] data)
    {
        using (Bitmap bitmap = new Bitmap(new MemoryStream(data)))
        {
            int width = bitmap.Width;
            int height = bitmap.Height;
            byte[] rgb = new byte[width * height * 3];
            byte[] alpha = new byte[width * height];
            bool transparent = false;
            // Locking as 32bpp ARGB converts any source format; each pixel then lies in memory as
            // B, G, R, A, which is why the indices below are swapped.
            BitmapData bits = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            try
            {
                byte[] row = new byte[width * 4];
                for (int y = 0; y < height; y++)
                {
                    // Rows are copied one at a time because Stride may be larger than width * 4.
                    System.Runtime.InteropServices.Marshal.Copy(bits.Scan0 + y * bits.Stride, row, 0, row.Length);
                    for (int x = 0; x < width; x++)
                    {
                        int pixel = y * width + x;
                        rgb[3 * pixel] = row[4 * x + 2];
                        rgb[3 * pixel + 1] = row[4 * x + 1];
                        rgb[3 * pixel + 2] = row[4 * x];
                        alpha[pixel] = row[4 * x + 3];
                        transparent |= alpha[pixel] != 255;
                    }
                }
            }
            finally
            {
                bitmap.UnlockBits(bits);
            }
            // The mask's number is reserved before the image is written so that /SMask can refer
            // to it; -1 means every pixel is opaque.
            int mask = transparent ? writer.NextObjectNumber() : -1;
            byte[] compressed = PdfWriter.CompressBytes(rgb);
            writer.BeginObject(GetObjectNumber());
            writer.BeginDictionary();
            writer.WriteLine("/Type /XObject");
            writer.WriteLine("/Subtype /Image");
            writer.WriteLine("/Width " + width);
            writer.WriteLine("/Height " + height);
            writer.WriteLine("/ColorSpace /DeviceRGB");
            writer.WriteLine("/BitsPerComponent 8");
            writer.WriteLine("/Filter /FlateDecode");
            if (mask > 0)
            {
                writer.WriteLine("/SMask " + mask + " 0 R");
            }
            compressed = writer.EncryptStream(compressed);
            writer.WriteLine("/Length " + compressed.Length);
            writer.EndDictionary();
            writer.BeginStream();
            writer.WriteBytes(compressed, false);
            writer.EndStream();
            writer.EndObject();
            if (mask > 0)
            {
                // The alpha bytes become a DeviceGray image of the same size, written after the
                // image as an object of its own.
                byte[] maskData = PdfWriter.CompressBytes(alpha);
                writer.BeginObject(mask);
                writer.BeginDictionary();
                writer.WriteLine("/Type /XObject");
                writer.WriteLine("/Subtype /Image");
                writer.WriteLine("/Width " + width);
                writer.WriteLine("/Height " + height);
                writer.WriteLine("/ColorSpace /DeviceGray");
                writer.WriteLine("/BitsPerComponent 8");
                writer.WriteLine("/Filter /FlateDecode");
                maskData = writer.EncryptStream(maskData);
                writer.WriteLine("/Length " + maskData.Length);
                writer.EndDictionary();
                writer.BeginStream();
                writer.WriteBytes(maskData, false);
                writer.EndStream();
                writer.EndObject();
            }
        }
    }
}
