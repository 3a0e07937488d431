/*
 * Holds the state for importing one picture: the document and source shape, fixed at construction,
 * plus a page index, stream, format, caption and ready flag, each read and written through its own
 * get/set pair. The constructor starts with no stream, unknown format, empty caption and not
 * ready, and the page index stays at zero. No method checks values or links them.
 */
using System.Diagnostics;
using System.IO;
using SautinSoft.Document.Drawing;
internal sealed class PictureImportContext
{
    private ShapeBase2 source;
    /// <summary>
    /// Hides the page index, and likewise the format, from debugger variable windows without
    /// changing runtime behaviour.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int pageIndex;
    private DocumentModel document;
    private Stream stream;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private PictureFormat format;
    private string caption;
    private bool isReady;
    /// <summary>
    /// Neither argument is checked for null, and no setter exists for them.
    /// </summary>
    internal PictureImportContext(DocumentModel document, ShapeBase2 source)
    {
        this.document = document;
        this.source = source;
        SetStream(null);
        SetFormat(PictureFormat.Unknown);
        SetCaption(string.Empty);
        SetIsReady(false);
    }
    public ShapeBase2 GetSource()
    {
        ShapeBase2 value = this.source;
        return value;
    }
    internal int GetPageIndex()
    {
        return this.pageIndex;
    }
    /// <summary>
    /// Any int is accepted, including negative values.
    /// </summary>
    internal void SetPageIndex(int value)
    {
        this.pageIndex = value;
    }
    public DocumentModel GetDocument()
    {
        DocumentModel value = this.document;
        return value;
    }
    public Stream GetStream()
    {
        Stream value = this.stream;
        return value;
    }
    public void SetStream(Stream value)
    {
        this.stream = value;
    }
    public PictureFormat GetFormat()
    {
        return this.format;
    }
    public void SetFormat(PictureFormat value)
    {
        this.format = value;
    }
    public string GetCaption()
    {
        string value = this.caption;
        return value;
    }
    public void SetCaption(string value)
    {
        this.caption = value;
    }
    public bool GetIsReady()
    {
        bool value = this.isReady;
        return value;
    }
    public void SetIsReady(bool value)
    {
        this.isReady = value;
    }
}
