using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using RegistrationApp;
using SautinSoft.Document;
using Xunit;

public class SourcesAndPdfTests : ConversionTests
{
    /// <summary>
    /// Mono has no WPF, whose fonts the system font catalogue reads: the layout of PDF output
    /// gets a catalogue of one test font instead.
    /// </summary>
    public SourcesAndPdfTests()
    {
        SetFont(new TestFont("Times New Roman"));
    }

    private static void SetFont(TestFont font)
    {
        var fonts = new CombinationSearcher();
        fonts.adbc(font, true);
        typeof(DocumentModel).GetField("systemFonts", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, fonts);
    }

    private sealed class BrokenFont : TestFont
    {
        public BrokenFont() : base("Times New Roman") { }

        public override double Ascent() { throw new InvalidOperationException("broken font"); }
    }

    private static string Latin1(byte[] data)
    {
        return Encoding.GetEncoding(28591).GetString(data);
    }

    /// <summary>
    /// A text file becomes PDF pages laid out by PageRenderer2, with its mark while the licence
    /// check fails, and text with its lines in order; image output takes it not.
    /// </summary>
    [Fact]
    public void TextFileToPdfAndText()
    {
        string source = Path.Combine(folder, "notes.txt");
        File.WriteAllLines(source, new[] { "first line", "second line", "third line" });
        var converter = new PdfConverter(new ConversionSettings());

        string pdf = converter.Convert(source, NotificationMessage.EDocumentType.TextFile, null, ExportFormat.ToPdf, folder);
        Assert.Equal(Path.Combine(folder, "notes.pdf"), pdf);
        var reader = new PdfFileReader(new MemoryStream(File.ReadAllBytes(pdf)));
        reader.Parse();
        var table = new ObjectTable();
        table.Load(reader, null, 10);
        string page = table.Objects[table.PageMap[1]].Body;
        string content = table.Objects[int.Parse(Regex.Match(page, @"/Contents (\d+) 0 R").Groups[1].Value)].Body;
        Assert.Contains("(first line) Tj T*\n(second line) Tj T*\n(third line) Tj", content);
        Assert.Contains(StringTable.GetString2(1268165832), content);

        string text = File.ReadAllText(converter.Convert(source, NotificationMessage.EDocumentType.TextFile, null, ExportFormat.ToText, folder));
        Assert.Equal(new[] { "first line", "second line", "third line" }, text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries));

        Assert.Throws<NotSupportedException>(() => converter.Convert(source, NotificationMessage.EDocumentType.TextFile, null, ExportFormat.ToImage, folder));

        // A run with no size of its own is written at the default size, 10 points.
        var settings = new ConversionSettings();
        settings.Word.SetFormat(PdfConverter.WordOptions.WordFormat.Rtf);
        string rtf = File.ReadAllText(new PdfConverter(settings).Convert(source, NotificationMessage.EDocumentType.TextFile, null, ExportFormat.ToWord, folder));
        Assert.Contains("\\fs20 first line}", rtf);
    }

    /// <summary>The RGB samples of each width × height image of the PDF, inflated.</summary>
    private static List<byte[]> ImageSamples(byte[] pdf, int width, int height)
    {
        var samples = new List<byte[]>();
        string text = Latin1(pdf);
        foreach (Match match in Regex.Matches(text, "/Width " + width + "\r\n/Height " + height + "\r\n/ColorSpace /DeviceRGB[^>]*?/Length (\\d+)\r\n.*\r\n.*\r\n"))
        {
            // The stream is a zlib stream: its two header bytes go before the deflated data.
            int start = match.Index + match.Length + 2;
            using (var inflater = new DeflateStream(new MemoryStream(pdf, start, int.Parse(match.Groups[1].Value) - 2), CompressionMode.Decompress))
            using (var output = new MemoryStream())
            {
                inflater.CopyTo(output);
                samples.Add(output.ToArray());
            }
        }
        return samples;
    }

    /// <summary>A picture becomes a PDF page that holds its pixels, and a Word picture of its own bytes.</summary>
    [Fact]
    public void PicturesToPdf()
    {
        string png = Path.Combine(folder, "picture.png");
        using (var bitmap = new Bitmap(3, 1))
        {
            bitmap.SetPixel(0, 0, Color.Red);
            bitmap.SetPixel(1, 0, Color.Lime);
            bitmap.SetPixel(2, 0, Color.Blue);
            bitmap.Save(png, ImageFormat.Png);
        }
        var converter = new PdfConverter(new ConversionSettings());
        byte[] pdf = File.ReadAllBytes(converter.Convert(png, NotificationMessage.EDocumentType.ImagesFile, null, ExportFormat.ToPdf, folder));
        Assert.Equal(new byte[] { 255, 0, 0, 0, 255, 0, 0, 0, 255 }, Assert.Single(ImageSamples(pdf, 3, 1)));
        using (var package = new ZipArchive(File.OpenRead(converter.Convert(png, NotificationMessage.EDocumentType.ImagesFile, null, ExportFormat.ToWord, folder))))
        using (var media = new MemoryStream())
        {
            package.Entries.Single(entry => entry.FullName.StartsWith("word/media/")).Open().CopyTo(media);
            Assert.Equal(File.ReadAllBytes(png), media.ToArray());
        }

        // The pages are laid out on a thread of their own: what fails there reaches the caller
        // (and the item shows Error) instead of ending the program.
        SetFont(new BrokenFont());
        try
        {
            Assert.Equal("broken font", Assert.Throws<InvalidOperationException>(() => converter.Convert(png, NotificationMessage.EDocumentType.ImagesFile, null, ExportFormat.ToPdf, folder)).Message);
        }
        finally
        {
            SetFont(new TestFont("Times New Roman"));
        }
    }

    /// <summary>
    /// A PDF written as PDF: its title, author, subject and keywords as the Metadata options say
    /// (the source's own kept and the empty ones filled, or replaced on overwrite; the options'
    /// alone where the source's are not used).
    /// </summary>
    [Fact]
    public void PdfToPdfTakesTheMetadataOptions()
    {
        string source = Path.Combine(folder, "page.pdf");
        File.WriteAllBytes(source, TestPdf.WithInfo(TestPdf.Make(200, 100, "", "1 0 0 rg 20 20 60 40 re f\n"), "/Title (Source title) /Author (Source author) "));
        string output = Path.Combine(folder, "out");
        Directory.CreateDirectory(output);
        var settings = new ConversionSettings();
        settings.Metadata.SetTitle("Our title");
        settings.Metadata.SetSubject("Our subject");
        var converter = new PdfConverter(settings);
        Assert.Equal(Path.Combine(output, "page.pdf"), converter.Convert(source, NotificationMessage.EDocumentType.Unknown, null, ExportFormat.ToPdf, output));
        Assert.Throws<IOException>(() => converter.Convert(source, NotificationMessage.EDocumentType.Unknown, null, ExportFormat.ToPdf, folder));

        // PdfWriter writes its Info from these properties, in formats that are hidden strings.
        Func<string[]> properties = () =>
        {
            Dictionary<BuiltInDocumentProperty, string> builtIn = converter.ReadPdfDocument(source, NotificationMessage.EDocumentType.Unknown, null).GetProperties().GetBuiltIn();
            return new[] { builtIn[BuiltInDocumentProperty.Title], builtIn[BuiltInDocumentProperty.Author], builtIn[BuiltInDocumentProperty.Subject] };
        };
        Assert.Equal(new[] { "Source title", "Source author", "Our subject" }, properties());
        settings.Metadata.SetOverwriteMetadata(true);
        Assert.Equal(new[] { "Our title", "Source author", "Our subject" }, properties());
        settings.Metadata.SetUseSourceMetadata(false);
        Assert.Equal(new[] { "Our title", "", "Our subject" }, properties());
    }
}
