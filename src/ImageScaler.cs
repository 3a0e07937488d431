using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

/// <summary>
/// Helpers on pictures and the geometry of shapes.
/// </summary>
internal static partial class ImageScaler
{
    /// <summary>
    /// The image scaled to a percentage of its size (at least one pixel each way), encoded as JPEG.
    /// </summary>
    internal static byte[] adpf(Image image, int percentage)
    {
        percentage = Math.Max(1, Math.Min(100, percentage));
        int width = Math.Max(1, image.Width * percentage / 100);
        int height = Math.Max(1, image.Height * percentage / 100);
        using (Bitmap scaled = new Bitmap(width, height, PixelFormat.Format24bppRgb))
        {
            using (Graphics graphics = Graphics.FromImage(scaled))
            {
                graphics.Clear(Color.White);
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(image, new Rectangle(0, 0, width, height));
            }
            using (MemoryStream stream = new MemoryStream())
            {
                scaled.Save(stream, ImageFormat.Jpeg);
                return stream.ToArray();
            }
        }
    }
}
