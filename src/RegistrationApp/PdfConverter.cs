using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace RegistrationApp
{
    /// <summary>
    /// The converter: takes one queued file and writes it in the chosen output format, with the
    /// options of the Options window.
    /// </summary>
    public sealed class PdfConverter
    {
        /// <summary>
        /// The OCR languages whose data ships with the program. No OCR engine ships, so none.
        /// </summary>
        public static readonly string[] OcrLanguageNames = new string[0];

        private readonly ConversionSettings settings;

        public PdfConverter(ConversionSettings settings)
        {
            this.settings = settings;
        }

        public static bool HasDefaultOcrLanguage()
        {
            return Array.IndexOf(OcrLanguageNames, StringTable.GetString2(1267948859)) >= 0;
        }

        /// <summary>
        /// Converts sourceFile (its selected page ranges, or every page where selectedPages is
        /// null) into outputFolder and returns the full name of what it wrote. A format that
        /// cannot be converted throws.
        /// </summary>
        public string Convert(string sourceFile, int[][] selectedPages, ExportFormat format, string outputFolder)
        {
            switch (format)
            {
                case ExportFormat.ToImage:
                    return ConvertToImages(sourceFile, selectedPages, outputFolder);
                case ExportFormat.ToHTML:
                    return ConvertToHtml(sourceFile, selectedPages, outputFolder);
                case ExportFormat.ToText:
                    return ConvertToText(sourceFile, selectedPages, outputFolder);
                case ExportFormat.ToWord:
                    return ConvertToWord(sourceFile, selectedPages, outputFolder);
                default:
                    throw new NotSupportedException(format.ToString());
            }
        }

        /// <summary>
        /// Renders each page (or each selected page) of the PDF and saves it in the image format
        /// of the options, a file a page named after the source (with the page number where there
        /// are several); returns the first file's full name.
        /// </summary>
        private string ConvertToImages(string sourceFile, int[][] selectedPages, string outputFolder)
        {
            PageSource document = new PageSource(File.ReadAllBytes(sourceFile));
            settings.Image.SetImageSize(settings.ImageSize);
            ImageFormat imageFormat = settings.Image.GetImageFormat() ?? ImageFormat.Png;
            List<int> pages = PagesOf(selectedPages, document.GetPageCount());
            if (pages.Count == 0)
            {
                throw new InvalidDataException(sourceFile);
            }
            PageRenderer renderer = new PageRenderer(document, settings.Image);
            string name = Path.GetFileNameWithoutExtension(sourceFile);
            string first = null;
            foreach (int page in pages)
            {
                using (Bitmap bitmap = renderer.RenderPage(page))
                {
                    ApplyColorMode(bitmap, settings.Image.GetColorMode());
                    string fileName = Path.Combine(outputFolder, (pages.Count > 1 ? name + "_" + page : name) + ExtensionOf(imageFormat));
                    bitmap.Save(fileName, imageFormat);
                    first = first ?? fileName;
                }
            }
            return first;
        }

        /// <summary>
        /// Reads the PDF (its selected pages) into a document, laid out as text boxes where the
        /// page had its text (exact) or as flowing paragraphs and tables.
        /// </summary>
        private static DocumentModel ReadDocument(string sourceFile, int[][] selectedPages, bool exact)
        {
            global::RenderOptions options = new global::RenderOptions();
            options.SetExactLayout(exact);
            options.SetJustifyText(false);
            if (selectedPages != null && selectedPages.Length > 0)
            {
                List<int> pages = PagesOf(selectedPages, int.MaxValue);
                if (pages.Count == 0)
                {
                    throw new InvalidDataException(sourceFile);
                }
                options.SetPages(pages);
            }
            using (FileStream input = File.OpenRead(sourceFile))
            {
                return options.CreateReader().ReadDocument(input, options);
            }
        }

        /// <summary>
        /// Writes the PDF as an HTML file named after it (pictures in a folder beside it), laid
        /// out as the Word layout option says; returns the file's full name.
        /// </summary>
        private string ConvertToHtml(string sourceFile, int[][] selectedPages, string outputFolder)
        {
            DocumentModel document = ReadDocument(sourceFile, selectedPages, settings.Word.GetLayout() == WordOptions.WordLayout.Exact);
            string fileName = Path.Combine(outputFolder, Path.GetFileNameWithoutExtension(sourceFile) + ".html");
            ExportOptions3 options = new ExportOptions3();
            options.SetFileName(fileName);
            options.SetTitle(Path.GetFileNameWithoutExtension(sourceFile));
            using (FileStream output = File.Create(fileName))
            {
                new HtmlExporter().WriteDocument(document, output, options);
            }
            return fileName;
        }

        /// <summary>
        /// Writes the PDF's text into a text file named after it, in the encoding and line length
        /// of the Text options; keep layout keeps the page's lines as they stand.
        /// </summary>
        private string ConvertToText(string sourceFile, int[][] selectedPages, string outputFolder)
        {
            DocumentModel document = ReadDocument(sourceFile, selectedPages, settings.Text.GetKeepLayout());
            string fileName = Path.Combine(outputFolder, Path.GetFileNameWithoutExtension(sourceFile) + ".txt");
            TextExportOptions options = new TextExportOptions();
            options.SetEncoding(System.Text.Encoding.GetEncoding(settings.Text.GetEncoding()));
            options.SetLineLength(settings.Text.GetLineLength());
            using (FileStream output = File.Create(fileName))
            {
                new ArmorWriter().WriteDocument(document, output, options);
            }
            return fileName;
        }

        /// <summary>
        /// Writes the PDF as a Word file named after it, DOCX or RTF as the Word options say,
        /// laid out as the Word layout option says (Continuous: no break between the pages), with
        /// or without its pictures, hyperlinks and headers and footers; returns its full name.
        /// </summary>
        private string ConvertToWord(string sourceFile, int[][] selectedPages, string outputFolder)
        {
            WordOptions word = settings.Word;
            DocumentModel document = ReadDocument(sourceFile, selectedPages, word.GetLayout() == WordOptions.WordLayout.Exact);
            bool rtf = word.GetFormat() == WordOptions.WordFormat.Rtf;
            ExportOptions options;
            if (rtf)
            {
                throw new NotSupportedException(); // RTF: joined at merge
            }
            else
            {
                DocxExportOptions docx = new DocxExportOptions();
                docx.SetKeepImages(word.GetKeepImages());
                docx.SetKeepHyperlinks(word.GetKeepHyperlinks());
                docx.SetKeepHeaders(word.GetKeepHeaders());
                docx.SetContinuous(word.GetLayout() == WordOptions.WordLayout.Continuous);
                options = docx;
            }
            string fileName = Path.Combine(outputFolder, Path.GetFileNameWithoutExtension(sourceFile) + (rtf ? ".rtf" : ".docx"));
            using (FileStream output = File.Create(fileName))
            {
                options.CreateNode().WriteDocument(document, output, options);
            }
            return fileName;
        }

        /// <summary>
        /// The pages to convert, counted from 1: every page where nothing is selected, else each
        /// selected range (a first and a last page, or one page) within the document.
        /// </summary>
        private static List<int> PagesOf(int[][] selectedPages, int pageCount)
        {
            List<int> pages = new List<int>();
            if (selectedPages == null || selectedPages.Length == 0)
            {
                for (int page = 1; page <= pageCount; page++) pages.Add(page);
                return pages;
            }
            foreach (int[] range in selectedPages)
            {
                if (range == null || range.Length == 0) continue;
                for (int page = Math.Max(1, range[0]); page <= Math.Min(pageCount, range[range.Length - 1]); page++)
                {
                    if (!pages.Contains(page)) pages.Add(page);
                }
            }
            return pages;
        }

        private static string ExtensionOf(ImageFormat format)
        {
            if (format.Equals(ImageFormat.Bmp)) return ".bmp";
            if (format.Equals(ImageFormat.Jpeg)) return ".jpg";
            if (format.Equals(ImageFormat.Tiff)) return ".tif";
            if (format.Equals(ImageFormat.Gif)) return ".gif";
            if (format.Equals(ImageFormat.Wmf)) return ".wmf";
            if (format.Equals(ImageFormat.Emf)) return ".emf";
            return ".png";
        }

        /// <summary>
        /// Turns a rendered page grey, or black and white (at half brightness), where the colour
        /// mode asks for it; the other modes keep the page's colours.
        /// </summary>
        private static void ApplyColorMode(Bitmap bitmap, RenderOptions.OutputColorMode mode)
        {
            if (mode != RenderOptions.OutputColorMode.Grayscale && mode != RenderOptions.OutputColorMode.BlackAndWhite)
            {
                return;
            }
            Rectangle area = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            BitmapData data = bitmap.LockBits(area, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            int[] pixels = new int[data.Stride / 4 * bitmap.Height];
            Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
            for (int i = 0; i < pixels.Length; i++)
            {
                int argb = pixels[i];
                int gray = (((argb >> 16) & 0xFF) * 299 + ((argb >> 8) & 0xFF) * 587 + (argb & 0xFF) * 114) / 1000;
                if (mode == RenderOptions.OutputColorMode.BlackAndWhite)
                {
                    gray = gray >= 128 ? 255 : 0;
                }
                pixels[i] = (int)(argb & 0xFF000000) | (gray << 16) | (gray << 8) | gray;
            }
            Marshal.Copy(pixels, 0, data.Scan0, pixels.Length);
            bitmap.UnlockBits(data);
        }

        public sealed class WordOptions
        {
            public enum WordFormat { Docx = 0, Rtf = 1 }
            public enum WordLayout { Flowing = 0, Continuous = 1, Exact = 2 }

            private WordFormat format = WordFormat.Docx;
            private WordLayout layout = WordLayout.Flowing;
            private bool keepImages = true;
            private bool keepHyperlinks = true;
            private bool keepHeaders = true;
            private bool useOcr;

            public WordFormat GetFormat() { return format; }
            public void SetFormat(WordFormat value) { format = value; }
            public WordLayout GetLayout() { return layout; }
            public void SetLayout(WordLayout value) { layout = value; }
            public bool GetKeepImages() { return keepImages; }
            public void SetKeepImages(bool value) { keepImages = value; }
            public bool GetKeepHyperlinks() { return keepHyperlinks; }
            public void SetKeepHyperlinks(bool value) { keepHyperlinks = value; }
            public bool GetKeepHeaders() { return keepHeaders; }
            public void SetKeepHeaders(bool value) { keepHeaders = value; }
            public bool GetUseOcr() { return useOcr; }
            public void SetUseOcr(bool value) { useOcr = value; }
        }

        public sealed class ExcelOptions
        {
            private bool detectTables = true;
            private bool mergeSheets;
            private int rowOffset;
            private int columnOffset;
            private int pageSpacing;

            public bool GetDetectTables() { return detectTables; }
            public void SetDetectTables(bool value) { detectTables = value; }
            public bool GetMergeSheets() { return mergeSheets; }
            public void SetMergeSheets(bool value) { mergeSheets = value; }
            public int GetRowOffset() { return rowOffset; }
            public void SetRowOffset(int value) { rowOffset = value; }
            public int GetColumnOffset() { return columnOffset; }
            public void SetColumnOffset(int value) { columnOffset = value; }
            public int GetPageSpacing() { return pageSpacing; }
            public void SetPageSpacing(int value) { pageSpacing = value; }
        }

        public sealed class MetadataOptions
        {
            private bool useSourceMetadata = true;
            private bool overwriteMetadata;
            private string title = string.Empty;
            private string author = string.Empty;
            private string subject = string.Empty;
            private string keywords = string.Empty;
            private string creator = string.Empty;

            public bool GetUseSourceMetadata() { return useSourceMetadata; }
            public void SetUseSourceMetadata(bool value) { useSourceMetadata = value; }
            public bool GetOverwriteMetadata() { return overwriteMetadata; }
            public void SetOverwriteMetadata(bool value) { overwriteMetadata = value; }
            public string GetTitle() { return title; }
            public void SetTitle(string value) { title = value; }
            public string GetAuthor() { return author; }
            public void SetAuthor(string value) { author = value; }
            public string GetSubject() { return subject; }
            public void SetSubject(string value) { subject = value; }
            public string GetKeywords() { return keywords; }
            public void SetKeywords(string value) { keywords = value; }
            public string GetCreator() { return creator; }
            public void SetCreator(string value) { creator = value; }
        }

        public sealed class TextOptions
        {
            private bool keepLayout;
            private string encoding = System.Text.Encoding.UTF8.WebName;
            private int lineLength;

            public bool GetKeepLayout() { return keepLayout; }
            public void SetKeepLayout(bool value) { keepLayout = value; }
            public string GetEncoding() { return encoding; }
            public void SetEncoding(string value) { encoding = value; }
            public int GetLineLength() { return lineLength; }
            public void SetLineLength(int value) { lineLength = value; }
        }

        /// <summary>
        /// Image output: the file format (null for automatic), the colours and the resolution.
        /// </summary>
        public sealed class RenderOptions
        {
            public enum OutputColorMode { Color = 0, Grayscale = 1, BlackAndWhite = 2, Cmyk = 3, Indexed = 4, ColorWithAlpha = 5 }

            private ImageFormat imageFormat = ImageFormat.Png;
            private OutputColorMode colorMode = OutputColorMode.Color;
            private int resolution = 96;
            private ImageSizeOptions imageSize = new ImageSizeOptions();
            private bool renderText = true;

            public ImageFormat GetImageFormat() { return imageFormat; }
            public void SetImageFormat(ImageFormat value) { imageFormat = value; }
            public OutputColorMode GetColorMode() { return colorMode; }
            public void SetColorMode(OutputColorMode value) { colorMode = value; }
            public int GetResolution() { return resolution; }
            public void SetResolution(int value) { resolution = value; }
            /// <summary>The size of each page's image: as the page is, in pixels, in points, or scaled.</summary>
            public ImageSizeOptions GetImageSize() { return imageSize; }
            public void SetImageSize(ImageSizeOptions value) { imageSize = value; }
            /// <summary>Whether the pages' text is drawn.</summary>
            public bool alhl() { return renderText; }
        }

        public sealed class OcrOptions
        {
            public enum OcrMode { Auto = 0, Always = 1, Never = 2 }

            private OcrMode mode = OcrMode.Never;

            public OcrMode GetMode() { return mode; }
            public void SetMode(OcrMode value) { mode = value; }
        }
    }
}
