using System.Collections.Generic;
using System.Text;

/// <summary>
/// The page tree of a text rendering: the pages in order under one Pages object, and the
/// document catalog that OutputWriter writes with them.
/// </summary>
internal sealed class TemplateSet
{
    private readonly RenderContext context;
    private readonly List<int> pages = new List<int>();
    internal readonly int PagesObject;

    internal TemplateSet(RenderContext context)
    {
        this.context = context;
        PagesObject = context.NewObject();
    }

    internal void Add(int pageObject)
    {
        pages.Add(pageObject);
    }

    internal int Count
    {
        get { return pages.Count; }
    }

    /// <summary>Writes the Pages object and the catalog (the trailer's Root).</summary>
    internal void WriteTree()
    {
        StringBuilder kids = new StringBuilder();
        foreach (int page in pages)
        {
            kids.Append(page).Append(" 0 R ");
        }
        context.WriteObject(PagesObject, "<< /Type /Pages /Kids [" + kids + "] /Count " + pages.Count + " >>");
        int catalog = context.NewObject();
        context.WriteObject(catalog, "<< /Type /Catalog /Pages " + PagesObject + " 0 R >>");
        context.SetRoot(catalog);
    }
}
