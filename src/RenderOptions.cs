using System;

/// <summary>
/// What the content interpreter hands on, and how the page layout treats what it gets.
/// </summary>
internal sealed class RenderOptions : ContentHandler
{
    private bool handlePictures = true;
    private bool includeGraphics = true;
    private bool includeInvisibleText;
    private bool renderVectors = true;
    private bool detectLayout = true;
    private bool mergeRuns = true;
    private bool extractRegions;
    private bool groupShapes = true;
    private bool wrapInCells;
    private bool detectOverlaps = true;
    private bool embedShapes = true;
    private bool useVectorShapes = true;
    private bool justifyText = true;
    private RasterMode rasterMode = RasterMode.Off;
    private bool exactLayout;
    private System.Collections.Generic.IList<int> pages;

    /// <summary>Whether pictures found on a page are handed to the picture handler.</summary>
    public void SetHandlePictures(bool value) { handlePictures = value; }
    public bool GetHandlePictures() { return handlePictures; }

    /// <summary>Whether paths, images and shadings are handed on; text always is.</summary>
    public bool IncludeGraphics() { return includeGraphics; }
    public void SetIncludeGraphics(bool value) { includeGraphics = value; }

    public bool IncludeInvisibleText() { return includeInvisibleText; }
    public bool RenderVectors() { return renderVectors; }
    public bool GetDetectLayout() { return detectLayout; }
    public bool GetMergeRuns() { return mergeRuns; }
    public bool GetExtractRegions() { return extractRegions; }
    public bool GetGroupShapes() { return groupShapes; }
    public bool GetWrapInCells() { return wrapInCells; }
    /// <summary>Whether the flowing layout makes tables of the grids that a page's lines draw.</summary>
    public bool DetectOverlaps() { return detectOverlaps; }
    public void SetDetectOverlaps(bool value) { detectOverlaps = value; }
    public bool EmbedShapes() { return embedShapes; }
    public bool UseVectorShapes() { return useVectorShapes; }

    /// <summary>Whether justified text keeps its widths, by character spacing.</summary>
    public bool xjj() { return justifyText; }
    public void SetJustifyText(bool value) { justifyText = value; }

    /// <summary>
    /// Whether pages are laid out as text boxes and shapes where they stood (exact), or as
    /// flowing paragraphs and tables.
    /// </summary>
    public bool GetExactLayout() { return exactLayout; }
    public void SetExactLayout(bool value) { exactLayout = value; }

    /// <summary>The pages to read (counted from 1), or null for all.</summary>
    public System.Collections.Generic.IList<int> GetPages() { return pages; }
    public void SetPages(System.Collections.Generic.IList<int> value) { pages = value; }

    /// <summary>The PDF reader these options are for.</summary>
    internal override DocumentReaderBase CreateReader() { return new PdfDocumentReader(); }

    /// <summary>How the pictures of a page are handed to the picture handler.</summary>
    public RasterMode GetRasterMode() { return rasterMode; }
    public void SetRasterMode(RasterMode value) { rasterMode = value; }

    /// <summary>Handed each picture of a page that rasterizing gathered (say, for text recognition).</summary>
    public event Action<DocumentModel, PictureEventArgs> PictureFound;

    public void OnPictureFound(DocumentModel document, PictureEventArgs args)
    {
        if (PictureFound != null)
            PictureFound(document, args);
        else
            args.Cancel = true;
    }
}
