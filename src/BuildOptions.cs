/// <summary>
/// Options of a layout and drawing run: what is laid out (hidden text, revisions, form fields),
/// whether fields are updated, whether formatting marks show, and whether the whole page or only
/// a single shape is drawn.
/// </summary>
internal sealed class BuildOptions
{
    private bool pageMode;
    private bool showHidden;
    private bool showRevisions;
    private bool updateFields;
    private bool renderFormFields;
    private bool showMarks;

    public BuildOptions()
    {
        pageMode = true;
        updateFields = true;
    }

    /// <summary>
    /// True where a page is drawn (with its margins); false where a single shape is drawn alone.
    /// </summary>
    public bool IsPageMode()
    {
        return pageMode;
    }

    public void SetPageMode(bool value)
    {
        pageMode = value;
    }

    /// <summary>
    /// Hidden text is laid out and drawn.
    /// </summary>
    public bool ShowHidden()
    {
        return showHidden;
    }

    public void ShowHidden(bool value)
    {
        showHidden = value;
    }

    /// <summary>
    /// Deleted and moved-away revisions are laid out as well (the document as marked up).
    /// </summary>
    public bool ShowRevisions()
    {
        return showRevisions;
    }

    public void ShowRevisions(bool value)
    {
        showRevisions = value;
    }

    /// <summary>
    /// Page, date and similar fields get their results during layout.
    /// </summary>
    public bool UpdateFields()
    {
        return updateFields;
    }

    public void UpdateFields(bool value)
    {
        updateFields = value;
    }

    /// <summary>
    /// Check box, drop-down and text form fields are laid out as form controls.
    /// </summary>
    public bool RenderFormFields()
    {
        return renderFormFields;
    }

    public void RenderFormFields(bool value)
    {
        renderFormFields = value;
    }

    /// <summary>
    /// Formatting marks (page and section breaks) are drawn.
    /// </summary>
    public bool IsEnabled()
    {
        return showMarks;
    }

    public void SetEnabled(bool value)
    {
        showMarks = value;
    }
}
