using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using SautinSoft.Document;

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
        /// Converts sourceFile, a file of the queued kind (a PDF, a picture, a text or an XPS
        /// file), with its selected page ranges (or every page where selectedPages is null) into
        /// outputFolder and returns the full name of what it wrote. A format that cannot be
        /// converted throws; image output takes a PDF only.
        /// </summary>
        public string Convert(string sourceFile, NotificationMessage.EDocumentType kind, int[][] selectedPages, ExportFormat format, string outputFolder)
        {
            switch (format)
            {
                case ExportFormat.ToImage:
                    if (kind != NotificationMessage.EDocumentType.Unknown)
                    {
                        throw new NotSupportedException(kind.ToString());
                    }
                    return ConvertToImages(sourceFile, selectedPages, outputFolder);
                case ExportFormat.ToPdf:
                    return ConvertToPdf(sourceFile, kind, selectedPages, outputFolder);
                case ExportFormat.ToHTML:
                    return ConvertToHtml(sourceFile, kind, selectedPages, outputFolder);
                case ExportFormat.ToText:
                    return ConvertToText(sourceFile, kind, selectedPages, outputFolder);
                case ExportFormat.ToXML:
                    return ConvertToXml(sourceFile, kind, selectedPages, outputFolder);
                case ExportFormat.ToExcel:
                    return ConvertToExcel(sourceFile, kind, selectedPages, outputFolder);
                case ExportFormat.ToWord:
                    return ConvertToWord(sourceFile, kind, selectedPages, outputFolder);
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
        /// Reads the source by its kind into a document: a PDF (its selected pages) laid out as text
        /// boxes where the page had its text (exact) or as flowing paragraphs and tables; a text
        /// file a paragraph a line; a picture a page a picture (a page each frame of a multi-page
        /// TIFF); an XPS file as its pages rendered into pictures. A PDF's tables are found from the
        /// page's lines where detectTables.
        /// </summary>
        private static DocumentModel ReadDocument(string sourceFile, NotificationMessage.EDocumentType kind, int[][] selectedPages, bool exact, bool detectTables = true)
        {
            switch (kind)
            {
                case NotificationMessage.EDocumentType.TextFile:
                    using (FileStream input = File.OpenRead(sourceFile))
                    {
                        return new PlainTextReader().ReadDocument(input, null);
                    }
                case NotificationMessage.EDocumentType.ImagesFile:
                    return ReadPictures(PictureFrames(sourceFile), selectedPages);
                case NotificationMessage.EDocumentType.XPSFile:
                    return ReadPictures(XpsPages(sourceFile), selectedPages);
            }
            global::RenderOptions options = new global::RenderOptions();
            options.SetExactLayout(exact);
            options.SetDetectOverlaps(detectTables);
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
        /// A document of the pictures (the selected ones), a page each, each scaled down to fit
        /// within the page's margins where it is larger.
        /// </summary>
        private static DocumentModel ReadPictures(List<byte[]> pictures, int[][] selectedPages)
        {
            List<int> pages = PagesOf(selectedPages, pictures.Count);
            if (pages.Count == 0)
            {
                throw new InvalidDataException();
            }
            DocumentModel document = new DocumentModel();
            NodeGroup section = new NodeGroup(document);
            document.alqi().Add(section);
            section.GetChildren().Add(new ElementGroup(document));
            DocumentMetadata page = section.GetStyleSheet();
            double width = page.GetPageWidth() - page.ambx().Left - page.ambx().GetRight();
            double height = page.GetPageHeight() - page.ambx().Top - page.ambx().GetBottom();
            DocumentBuilder builder = new DocumentBuilder(document);
            foreach (int number in pages)
            {
                if (number != pages[0])
                {
                    builder.InsertImageSource(BreakKind2.PageBreak);
                }
                PictureShape picture = builder.InsertImageFromBytes(pictures[number - 1], null);
                Size2 size = picture.GetLayout().GetSize();
                double scale = Math.Min(1, Math.Min(width / size.Width, height / size.Height));
                picture.GetLayout().SetSize(new Size2(size.Width * scale, size.Height * scale));
            }
            return document;
        }

        /// <summary>
        /// The picture file's pictures: the file itself, or each frame of a multi-page TIFF as a
        /// PNG picture.
        /// </summary>
        private static List<byte[]> PictureFrames(string sourceFile)
        {
            byte[] data = File.ReadAllBytes(sourceFile);
            List<byte[]> frames = new List<byte[]>();
            using (Image image = Image.FromStream(new MemoryStream(data)))
            {
                int count = image.RawFormat.Equals(ImageFormat.Tiff) ? image.GetFrameCount(FrameDimension.Page) : 1;
                if (count == 1)
                {
                    frames.Add(data);
                    return frames;
                }
                for (int i = 0; i < count; i++)
                {
                    image.SelectActiveFrame(FrameDimension.Page, i);
                    MemoryStream frame = new MemoryStream();
                    image.Save(frame, ImageFormat.Png);
                    frames.Add(frame.ToArray());
                }
            }
            return frames;
        }

        /// <summary>
        /// The XPS file's pages rendered by WPF into PNG pictures at 150 dots an inch (so each
        /// keeps its page's size). WPF renders on an STA thread only, so this runs on one.
        /// </summary>
        private static List<byte[]> XpsPages(string sourceFile)
        {
            List<byte[]> pages = new List<byte[]>();
            Exception failure = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    RenderXpsPages(sourceFile, pages);
                }
                catch (Exception e)
                {
                    failure = e;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failure).Throw();
            }
            return pages;
        }

        private static void RenderXpsPages(string sourceFile, List<byte[]> pages)
        {
            const double dpi = 150;
            using (System.Windows.Xps.Packaging.XpsDocument xps = new System.Windows.Xps.Packaging.XpsDocument(sourceFile, FileAccess.Read))
            {
                System.Windows.Documents.DocumentPaginator paginator = xps.GetFixedDocumentSequence().DocumentPaginator;
                paginator.ComputePageCount();
                for (int i = 0; i < paginator.PageCount; i++)
                {
                    System.Windows.Documents.DocumentPage page = paginator.GetPage(i);
                    System.Windows.Media.Imaging.RenderTargetBitmap bitmap = new System.Windows.Media.Imaging.RenderTargetBitmap(
                        (int)Math.Ceiling(page.Size.Width * dpi / 96), (int)Math.Ceiling(page.Size.Height * dpi / 96), dpi, dpi, System.Windows.Media.PixelFormats.Pbgra32);
                    bitmap.Render(page.Visual);
                    System.Windows.Media.Imaging.PngBitmapEncoder encoder = new System.Windows.Media.Imaging.PngBitmapEncoder();
                    encoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(bitmap));
                    MemoryStream picture = new MemoryStream();
                    encoder.Save(picture);
                    pages.Add(picture.ToArray());
                }
            }
        }

        /// <summary>
        /// Writes the source as a PDF file named after it: a text file's lines laid out on pages by
        /// PageRenderer2 (which marks them while its licence check fails); a PDF or pictures
        /// through the document, whose properties take the Metadata options, and PdfWriter.
        /// Returns the file's full name.
        /// </summary>
        private string ConvertToPdf(string sourceFile, NotificationMessage.EDocumentType kind, int[][] selectedPages, string outputFolder)
        {
            string fileName = Path.Combine(outputFolder, Path.GetFileNameWithoutExtension(sourceFile) + ".pdf");
            if (kind == NotificationMessage.EDocumentType.TextFile)
            {
                ArrayList lines = new ArrayList(File.ReadAllLines(sourceFile));
                using (FileStream output = File.Create(fileName))
                {
                    RenderContext context = new RenderContext(output);
                    LayoutOptions layout = new LayoutOptions();
                    TextPageSettings pageSettings = new TextPageSettings();
                    PageRenderer2 renderer = new PageRenderer2(context, layout, string.Empty);
                    renderer.RenderDocument(context, lines, new PageInfo(), layout, pageSettings);
                    renderer.EmitPageTexts(pageSettings);
                    context.Finish();
                }
                return fileName;
            }
            if (string.Equals(Path.GetFullPath(fileName), Path.GetFullPath(sourceFile), StringComparison.OrdinalIgnoreCase))
            {
                // A PDF written into its own folder would take the source's place.
                throw new IOException(fileName);
            }
            DocumentModel document = ReadPdfDocument(sourceFile, kind, selectedPages);
            using (FileStream output = File.Create(fileName))
            {
                new PdfWriter().WriteDocument(document, output, new PlotSettings());
            }
            return fileName;
        }

        /// <summary>
        /// The document that PDF output writes: the source read as it stands on its pages, its
        /// title, author, subject and keywords as the Metadata options say. With use-source-metadata
        /// on, the source's own values stay and the options' values fill those that are empty (or
        /// replace them with overwrite on); with it off, the options' values stand.
        /// </summary>
        internal DocumentModel ReadPdfDocument(string sourceFile, NotificationMessage.EDocumentType kind, int[][] selectedPages)
        {
            DocumentModel document = ReadDocument(sourceFile, kind, selectedPages, true);
            Dictionary<BuiltInDocumentProperty, string> properties = document.GetProperties().GetBuiltIn();
            MetadataOptions metadata = settings.Metadata;
            string[] values = { metadata.GetTitle(), metadata.GetAuthor(), metadata.GetSubject(), metadata.GetKeywords() };
            BuiltInDocumentProperty[] names = { BuiltInDocumentProperty.Title, BuiltInDocumentProperty.Author, BuiltInDocumentProperty.Subject, BuiltInDocumentProperty.Keywords };
            for (int i = 0; i < names.Length; i++)
            {
                if (!metadata.GetUseSourceMetadata() || (values[i].Length > 0 && (metadata.GetOverwriteMetadata() || properties[names[i]].Length == 0)))
                {
                    properties[names[i]] = values[i];
                }
            }
            return document;
        }

        /// <summary>
        /// Writes the source as an HTML file named after it (pictures in a folder beside it), laid
        /// out as the Word layout option says; returns the file's full name.
        /// </summary>
        private string ConvertToHtml(string sourceFile, NotificationMessage.EDocumentType kind, int[][] selectedPages, string outputFolder)
        {
            DocumentModel document = ReadDocument(sourceFile, kind, selectedPages, settings.Word.GetLayout() == WordOptions.WordLayout.Exact);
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
        /// Writes the source as a Word file named after it, DOCX or RTF as the Word options say,
        /// laid out as the Word layout option says (exact: text boxes; continuous: no break between
        /// the pages), with or without its pictures, hyperlinks and headers and footers; returns
        /// its full name.
        /// </summary>
        private string ConvertToWord(string sourceFile, NotificationMessage.EDocumentType kind, int[][] selectedPages, string outputFolder)
        {
            WordOptions word = settings.Word;
            DocumentModel document = ReadDocument(sourceFile, kind, selectedPages, word.GetLayout() == WordOptions.WordLayout.Exact);
            bool rtf = word.GetFormat() == WordOptions.WordFormat.Rtf;
            WordExportOptions options = rtf ? (WordExportOptions)new RtfWriterOptions() : new DocxExportOptions();
            options.SetKeepImages(word.GetKeepImages());
            options.SetKeepHyperlinks(word.GetKeepHyperlinks());
            options.SetKeepHeaders(word.GetKeepHeaders());
            options.SetContinuous(word.GetLayout() == WordOptions.WordLayout.Continuous);
            string fileName = Path.Combine(outputFolder, Path.GetFileNameWithoutExtension(sourceFile) + (rtf ? ".rtf" : ".docx"));
            using (FileStream output = File.Create(fileName))
            {
                options.CreateNode().WriteDocument(document, output, options);
            }
            return fileName;
        }

        /// <summary>
        /// Writes the source's text into a text file named after it, in the encoding and line
        /// length of the Text options; keep layout keeps a PDF page's lines as they stand.
        /// </summary>
        private string ConvertToText(string sourceFile, NotificationMessage.EDocumentType kind, int[][] selectedPages, string outputFolder)
        {
            DocumentModel document = ReadDocument(sourceFile, kind, selectedPages, settings.Text.GetKeepLayout());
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
        /// Writes the PDF's structure (pages, paragraphs, tables with their rows and cells), read
        /// with the flowing layout, into a UTF-8 XML file named after it; returns its full name.
        /// </summary>
        private string ConvertToXml(string sourceFile, NotificationMessage.EDocumentType kind, int[][] selectedPages, string outputFolder)
        {
            DocumentModel document = ReadDocument(sourceFile, kind, selectedPages, false);
            string fileName = Path.Combine(outputFolder, Path.GetFileNameWithoutExtension(sourceFile) + ".xml");
            using (FileStream output = File.Create(fileName))
            {
                new XmlDocumentWriter().WriteDocument(document, output, new XmlExportOptions());
            }
            return fileName;
        }

        /// <summary>
        /// Writes the source as an Excel workbook (.xls) named after it, laid out as flowing paragraphs
        /// and tables (found as the Excel options say): a sheet a page, or one sheet for all pages
        /// with page spacing empty rows between them, each after the row and column offsets; returns
        /// the file's full name.
        /// </summary>
        private string ConvertToExcel(string sourceFile, NotificationMessage.EDocumentType kind, int[][] selectedPages, string outputFolder)
        {
            DocumentModel document = ReadDocument(sourceFile, kind, selectedPages, false, settings.Excel.GetDetectTables());
            DocumentHost workbook = new DocumentHost();
            Cell2 sheet = null;
            int row = 0;
            foreach (NodeGroup section in document.alqi())
            {
                // A page begins a section of its own; the sections of a page's columns go on.
                if (sheet == null || section.GetStyleSheet().GetSectionStart() == SectionBreak.NewPage)
                {
                    if (sheet == null || !settings.Excel.GetMergeSheets())
                    {
                        sheet = workbook.Sheets.AddItem();
                        row = settings.Excel.GetRowOffset();
                    }
                    else
                    {
                        row += settings.Excel.GetPageSpacing();
                    }
                }
                row = FillRows(sheet, section.GetChildren(), row, settings.Excel.GetColumnOffset());
            }
            string fileName = Path.Combine(outputFolder, Path.GetFileNameWithoutExtension(sourceFile) + ".xls");
            using (FileStream output = File.Create(fileName))
            {
                workbook.Save(output);
            }
            return fileName;
        }

        /// <summary>
        /// Puts the blocks into the sheet from row on, column being the first: each table's cells
        /// into cells, each paragraph with text a row; returns the row after them.
        /// </summary>
        private static int FillRows(Cell2 sheet, GroupList blocks, int row, int column)
        {
            foreach (ChainNode node in blocks)
            {
                if (node is TableElement2)
                {
                    row = FillTable(sheet, (TableElement2)node, row, column);
                }
                else if (node is ContentRunBuilder)
                {
                    row = FillRows(sheet, ((ContentRunBuilder)node).wec(), row, column);
                }
                else if (node is ElementGroup && TextOf(node).Length > 0)
                {
                    SetCell(sheet, row++, column, TextOf(node));
                }
            }
            return row;
        }

        /// <summary>
        /// Puts the table's rows into the rows from top on and its grid columns into the columns
        /// from left on; a cell that spans columns or rows becomes a merged area. The cells a
        /// vertical merge covers are skipped, as the HTML writer does. Returns the row after it.
        /// </summary>
        private static int FillTable(Cell2 sheet, TableElement2 table, int top, int left)
        {
            Dictionary<int, int> coveredUntil = new Dictionary<int, int>();
            for (int rowIndex = 0; rowIndex < table.altn().Count; rowIndex++)
            {
                CellElement row = table.altn()[rowIndex];
                int column = row.aivz().ajqd();
                foreach (Cell5 cell in row.oir())
                {
                    int until;
                    if (!coveredUntil.TryGetValue(column, out until) || until <= rowIndex)
                    {
                        coveredUntil[column] = rowIndex + cell.RowSpan;
                        SetCell(sheet, top + rowIndex, left + column, TextOf(cell));
                        if (cell.ColumnSpan > 1 || cell.RowSpan > 1)
                        {
                            sheet.akis().Merge(top + rowIndex, left + column, cell.RowSpan, cell.ColumnSpan);
                        }
                    }
                    column += cell.ColumnSpan;
                }
            }
            return top + table.altn().Count;
        }

        /// <summary>The text of a paragraph or a cell, its paragraphs on lines of their own.</summary>
        private static string TextOf(TreeNode node)
        {
            return node.sqt().ToText("\n", true, true, true, false).Trim();
        }

        /// <summary>A number as a number, anything else as the text it is.</summary>
        private static void SetCell(Cell2 sheet, int row, int column, string text)
        {
            Cell cell = sheet.akis().ped(row, column);
            double number;
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number) && !double.IsNaN(number) && !double.IsInfinity(number))
            {
                cell.SetValue(sheet, number);
            }
            else
            {
                cell.SetSharedString(sheet, new TrackedString(text));
            }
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
