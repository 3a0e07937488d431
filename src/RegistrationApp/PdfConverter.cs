using System;
using System.Drawing.Imaging;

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
                default:
                    throw new NotSupportedException(format.ToString());
            }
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

            public ImageFormat GetImageFormat() { return imageFormat; }
            public void SetImageFormat(ImageFormat value) { imageFormat = value; }
            public OutputColorMode GetColorMode() { return colorMode; }
            public void SetColorMode(OutputColorMode value) { colorMode = value; }
            public int GetResolution() { return resolution; }
            public void SetResolution(int value) { resolution = value; }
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
