using System.IO;
using System.Text;

/// <summary>Where the CSS of an HTML file goes.</summary>
internal enum OutputMode
{
    /// <summary>A style sheet in the file's head.</summary>
    InternalStyleSheet,
    /// <summary>A style attribute on each element.</summary>
    InlineStyles,
    /// <summary>A style sheet file of its own, linked from the head.</summary>
    ExternalStyleSheet,
}

/// <summary>The document type an HTML file declares.</summary>
internal enum DocType
{
    Html5,
    Xhtml,
    Html4,
    None,
}

/// <summary>
/// The options of a markup writer: the file and its encoding, the CSS, the fonts and colours
/// that replace the document's own, and where pictures go.
/// </summary>
internal abstract class ExportOptions2 : ExportOptions
{
    /// <summary>How pictures that are not PNG or JPEG are saved.</summary>
    internal enum ImageMode
    {
        Auto,
        Png,
        Jpeg,
    }

    private string fileName;
    private Encoding encoding = new UTF8Encoding(false);
    private OutputMode styleMode = OutputMode.InternalStyleSheet;
    private string styleSheetPath;
    private Stream styleSheetStream;
    private bool keepStyleSheetOpen;
    private string imageFolder;
    private string imageUrlPrefix;
    private bool embedImages;
    private ImageMode imageMode = ImageMode.Auto;
    private int jpegQuality = 90;
    private IBinarySerializable imageSaving;
    private bool encodeAllCharacters;
    private DocType docType = DocType.Html5;
    private bool bodyOnly;
    private string title;
    private double? fontSize;
    private string fontFamily;
    private Color2? textColor;

    /// <summary>The output file's name (it places the style sheet and pictures beside it).</summary>
    public string GetFileName() { return fileName; }
    public void SetFileName(string value) { fileName = value; }

    public Encoding GetEncoding() { return encoding; }
    public void SetEncoding(Encoding value) { encoding = value ?? new UTF8Encoding(false); }

    public OutputMode GetStyleMode() { return styleMode; }
    public void SetStyleMode(OutputMode value) { styleMode = value; }

    /// <summary>The external style sheet's path: null for a folder named after the file, blank for beside it.</summary>
    public string abrp() { return styleSheetPath; }
    public void SetStyleSheetPath(string value) { styleSheetPath = value; }

    /// <summary>A stream that takes the external style sheet instead of a file.</summary>
    public Stream allb() { return styleSheetStream; }
    public void SetStyleSheetStream(Stream value) { styleSheetStream = value; }

    /// <summary>Whether the style sheet stream stays open after writing.</summary>
    public bool allc() { return keepStyleSheetOpen; }
    public void SetKeepStyleSheetOpen(bool value) { keepStyleSheetOpen = value; }

    /// <summary>The folder of saved pictures: null for a folder named after the file, blank for beside it.</summary>
    public string abrq() { return imageFolder; }
    public void SetImageFolder(string value) { imageFolder = value; }

    /// <summary>What picture links start with (null: the picture folder).</summary>
    public string abrr() { return imageUrlPrefix; }
    public void SetImageUrlPrefix(string value) { imageUrlPrefix = value; }

    /// <summary>Whether pictures go into the file (as data) instead of files of their own.</summary>
    public bool GetEmbedImages() { return embedImages; }
    public void SetEmbedImages(bool value) { embedImages = value; }

    public ImageMode allf() { return imageMode; }
    public void SetImageMode(ImageMode value) { imageMode = value; }

    public int alle() { return jpegQuality; }
    public void SetJpegQuality(int value) { jpegQuality = value; }

    /// <summary>Handed each picture before it is saved; may rename it or give other bytes.</summary>
    public IBinarySerializable alld() { return imageSaving; }
    public void SetImageSaving(IBinarySerializable value) { imageSaving = value; }

    /// <summary>Whether characters outside ASCII are written as character references.</summary>
    public bool alli() { return encodeAllCharacters; }
    public void SetEncodeAllCharacters(bool value) { encodeAllCharacters = value; }

    public DocType alkz() { return docType; }
    public void SetDocType(DocType value) { docType = value; }

    /// <summary>Whether only the body's content is written (no document type, head or body tags).</summary>
    public bool GetBodyOnly() { return bodyOnly; }
    public void SetBodyOnly(bool value) { bodyOnly = value; }

    public string GetTitle() { return title; }
    public void SetTitle(string value) { title = value; }

    /// <summary>A font size for all text instead of the document's.</summary>
    public double? GetFontSize() { return fontSize; }
    public void SetFontSize(double? value) { fontSize = value; }

    /// <summary>A font family for all text instead of the document's.</summary>
    public string GetFontFamily() { return fontFamily; }
    public void SetFontFamily(string value) { fontFamily = value; }

    /// <summary>A colour for all coloured text instead of the document's.</summary>
    public Color2? GetTextColor() { return textColor; }
    public void SetTextColor(Color2? value) { textColor = value; }
}
