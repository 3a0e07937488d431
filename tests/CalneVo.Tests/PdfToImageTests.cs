/*
 * Tests PDF-to-PNG conversion by building small PDFs with TestPdf.Make, converting them in the
 * shared folder and sampling pixels of the result with a colour tolerance. They cover resolution,
 * CMYK and 16-bit images, the text baseline, fill rules, the size modes, page rotation and failure
 * on a file that is not a PDF.
 */
using System;
using System.Drawing;
using System.IO;
using RegistrationApp;
using Xunit;

public class PdfToImageTests : ConversionTests
{
    /// <summary>
    /// A one-page PDF of 200 × 100 points: a red rectangle at (20, 20) of 60 × 40, a line of
    /// black Helvetica text, and a blue 2 × 2 RGB image drawn at (150, 10) of 30 × 30.
    /// </summary>
    private static byte[] MakePdf(string pageExtra = "")
    {
        // The pageExtra argument lets a test add page entries, such as "/Rotate 90 " in the
        // rotation test.
        return TestPdf.Make(200, 100, pageExtra, "1 0 0 rg 20 20 60 40 re f\n0 g BT /F1 12 Tf 100 70 Td (Hello) Tj ET\nq 30 0 0 30 150 10 cm /Im1 Do Q\n");
    }

    private Bitmap Convert(byte[] pdf, ConversionSettings settings)
    {
        string source = Path.Combine(folder, "page.pdf");
        File.WriteAllBytes(source, pdf);
        string output = new PdfConverter(settings).Convert(source, NotificationMessage.EDocumentType.Unknown, null, ExportFormat.ToImage, folder);
        // The output is named after the source with a .png extension, in the same folder.
        Assert.Equal(Path.Combine(folder, "page.png"), output);
        using (var stream = new MemoryStream(File.ReadAllBytes(output)))
        {
            return new Bitmap(stream);
        }
    }

    private static void AssertColor(Color expected, Color actual)
    {
        // Each channel may be off by less than 40, which lets anti-aliased edges and colour
        // conversion pass while still telling red, blue and white apart.
        Assert.True(Math.Abs(expected.R - actual.R) < 40 && Math.Abs(expected.G - actual.G) < 40 && Math.Abs(expected.B - actual.B) < 40,
            "expected " + expected + ", got " + actual);
    }

    [Fact]
    public void ConvertToImageRendersTheRectangleTheTextAndTheImageAtTheSetResolution()
    {
        var settings = new ConversionSettings();
        // At 144 dpi every point is 2 pixels, so the 200 × 100 point page becomes 400 × 200, and
        // pixel (100, 120) is the point 50 across and 40 up from the bottom, inside the red
        // rectangle (20–80, 20–60).
        settings.Image.SetResolution(144);
        using (Bitmap image = Convert(MakePdf(), settings))
        {
            Assert.Equal(400, image.Width);
            Assert.Equal(200, image.Height);
            AssertColor(Color.Red, image.GetPixel(100, 120));
            AssertColor(Color.White, image.GetPixel(20, 20));
            AssertColor(Color.White, image.GetPixel(170, 120));
            // Pixel (330, 150) is the point 165 across and 25 up, inside the image drawn over
            // 150–180 and 10–40.
            AssertColor(Color.Blue, image.GetPixel(330, 150));
            int dark = 0;
            // These pixels cover points 100–140 across and 69–80 up, just above the text's
            // baseline at 70.
            for (int x = 200; x < 280; x++)
                for (int y = 40; y < 62; y++)
                    if (image.GetPixel(x, y).GetBrightness() < 0.5f) dark++;
            Assert.True(dark > 20, "the text left " + dark + " dark pixels");
        }
    }

    [Fact]
    public void CmykAndSixteenBitImagesAreDrawnInTheirColours()
    {
        var settings = new ConversionSettings();
        settings.Image.SetResolution(72);
        // Two 2 × 2 inline images of 40 × 40 points: 8-bit CMYK at half cyan, 16-bit grey at 0x6000.
        string cmyk = "q 40 0 0 40 20 20 cm BI /W 2 /H 2 /CS /DeviceCMYK /BPC 8 ID \u007F\0\0\0\u007F\0\0\0\u007F\0\0\0\u007F\0\0\0 EI Q\n";
        // A 16-bit grey of 0x6000 is 0.375 of full scale, which is about 96 in 8 bits, as checked
        // below; half cyan in CMYK leaves red at about 128.
        string gray = "q 40 0 0 40 120 20 cm BI /W 2 /H 2 /CS /DeviceGray /BPC 16 ID `\0`\0`\0`\0 EI Q\n";
        using (Bitmap image = Convert(TestPdf.Make(200, 100, "", cmyk + gray), settings))
        {
            AssertColor(Color.FromArgb(128, 255, 255), image.GetPixel(40, 60));
            AssertColor(Color.FromArgb(96, 96, 96), image.GetPixel(140, 60));
        }
    }

    [Fact]
    public void TextSitsOnItsBaseline()
    {
        var settings = new ConversionSettings();
        settings.Image.SetResolution(72);
        using (Bitmap image = Convert(TestPdf.Make(200, 100, "", "0 g BT /F2 40 Tf 20 30 Td (Hg) Tj ET\n"), settings))
        {
            // The baseline is at y = 30, pixel row 70; the descent is under a quarter of the size.
            Func<int, int, int> dark = (top, bottom) =>
            {
                int count = 0;
                for (int x = 0; x < 200; x++)
                    for (int y = top; y < bottom; y++)
                        if (image.GetPixel(x, y).GetBrightness() < 0.5f) count++;
                return count;
            };
            Assert.True(dark(64, 70) > 40, "no ink just above the baseline");
            // Rows 80–100 are 10 points or more under the baseline, a quarter of the 40 point
            // size.
            Assert.Equal(0, dark(80, 100));
        }
    }

    /// <summary>
    /// Squares, each with a smaller square inside it drawn the same way round: f fills the inner
    /// square by the nonzero rule, in a colour or in an axial or a radial shading pattern, and so
    /// does a W clip for sh; b* leaves it empty by the even-odd rule.
    /// </summary>
    [Fact]
    public void FillsAndClipsFollowTheirOperatorsFillRule()
    {
        var settings = new ConversionSettings();
        settings.Image.SetResolution(72);
        // Each pair of squares is drawn the same way round, so the nonzero rule fills the inner
        // square while the even-odd rule of b* leaves it empty. Pixel x 120 falls in the ring of
        // the second square, and x 150 falls in its hole.
        string content = "1 0 0 rg 10 10 80 80 re 30 30 40 40 re f\n110 10 80 80 re 130 30 40 40 re b*\n"
            + "/Pattern cs /P0 scn 210 10 80 80 re 230 30 40 40 re f\n/P1 scn 310 10 80 80 re 330 30 40 40 re f\n"
            + "q 410 10 80 80 re 430 30 40 40 re W n /Sh0 sh Q\n";
        using (Bitmap image = Convert(TestPdf.Make(500, 100, "", content), settings))
        {
            AssertColor(Color.Red, image.GetPixel(50, 50));
            AssertColor(Color.Red, image.GetPixel(120, 50));
            AssertColor(Color.White, image.GetPixel(150, 50));
            AssertColor(Color.Blue, image.GetPixel(250, 50));
            AssertColor(Color.Blue, image.GetPixel(350, 50));
            AssertColor(Color.Blue, image.GetPixel(450, 50));
        }
    }

    [Fact]
    public void TheImageSizeModesSetTheSizeAndKeepAspectRatioCentresThePageInsteadOfStretchingIt()
    {
        var settings = new ConversionSettings();
        // The 200 × 100 page scales by 1.5 to 300 × 150 and is centred with 75 pixels above it, so
        // the red rectangle spans rows 135–195. Without keeping the aspect ratio, the height
        // scales by 3, so the rectangle spans rows 120–240.
        settings.ImageSize = new ImageSizeOptions { Mode = ImageSizeMode.Pixels, Width = 300, Height = 300, KeepAspectRatio = true };
        using (Bitmap image = Convert(MakePdf(), settings))
        {
            Assert.Equal(new Size(300, 300), image.Size);
            AssertColor(Color.Red, image.GetPixel(75, 165));
            AssertColor(Color.White, image.GetPixel(75, 130));
            AssertColor(Color.White, image.GetPixel(75, 210));
        }
        settings.ImageSize.KeepAspectRatio = false;
        using (Bitmap image = Convert(MakePdf(), settings))
        {
            Assert.Equal(new Size(300, 300), image.Size);
            AssertColor(Color.Red, image.GetPixel(75, 130));
            AssertColor(Color.Red, image.GetPixel(75, 210));
        }
        // The page fills the 100 point height at scale 1, so the image is 200 × 100 points, and at
        // 72 dpi 200 × 100 pixels.
        settings.ImageSize = new ImageSizeOptions { Mode = ImageSizeMode.Points, Width = 400, Height = 100, KeepAspectRatio = true };
        settings.Image.SetResolution(72);
        using (Bitmap image = Convert(MakePdf(), settings))
        {
            Assert.Equal(new Size(200, 100), image.Size);
        }
        settings.ImageSize.KeepAspectRatio = false;
        using (Bitmap image = Convert(MakePdf(), settings))
        {
            Assert.Equal(new Size(400, 100), image.Size);
        }
        // Half of 200 × 100 at the 72 dpi still set gives 100 × 50.
        settings.ImageSize = new ImageSizeOptions { Mode = ImageSizeMode.Scale, Width = 0.5f, Height = 0.5f };
        using (Bitmap image = Convert(MakePdf(), settings))
        {
            Assert.Equal(new Size(100, 50), image.Size);
        }
    }

    [Fact]
    public void ARotatedPageIsTurnedClockwise()
    {
        var settings = new ConversionSettings();
        settings.Image.SetResolution(72);
        // A clockwise quarter turn maps the point (x, y up) to pixel (y, x), so the rectangle
        // lands on columns 20–60 and rows 20–80.
        using (Bitmap image = Convert(MakePdf("/Rotate 90 "), settings))
        {
            Assert.Equal(new Size(100, 200), image.Size);
            AssertColor(Color.Red, image.GetPixel(40, 50));
            AssertColor(Color.White, image.GetPixel(90, 50));
            AssertColor(Color.White, image.GetPixel(40, 120));
        }
    }

    [Fact]
    public void AFileThatIsNotAPdfFails()
    {
        string source = Path.Combine(folder, "notes.pdf");
        File.WriteAllText(source, "These are notes, not a PDF.");
        Assert.ThrowsAny<Exception>(() => new PdfConverter(new ConversionSettings()).Convert(source, NotificationMessage.EDocumentType.Unknown, null, ExportFormat.ToImage, folder));
        // A failed conversion leaves no PNG behind in the folder.
        Assert.Empty(Directory.GetFiles(folder, "*.png"));
    }
}
