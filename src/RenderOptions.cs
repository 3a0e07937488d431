using System;

/// <summary>
/// What the content interpreter hands on, and how the page layout treats what it gets.
/// </summary>
internal sealed class RenderOptions
{
    private bool handlePictures = true;
    private bool includeGraphics = true;
    private bool includeInvisibleText;
    private bool renderVectors = true;
    private bool detectLayout = true;
    private bool mergeRuns = true;
    private bool extractRegions = true;
    private bool groupShapes = true;
    private bool wrapInCells;
    private bool detectOverlaps = true;
    private bool embedShapes = true;
    private bool useVectorShapes = true;
    private bool justifyText = true;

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
    public bool DetectOverlaps() { return detectOverlaps; }
    public bool EmbedShapes() { return embedShapes; }
    public bool UseVectorShapes() { return useVectorShapes; }

    /// <summary>Whether justified text keeps its widths, by character spacing.</summary>
    public bool xjj() { return justifyText; }
}
