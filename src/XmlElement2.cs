using System;
using System.Collections.Generic;

/// <summary>
/// A laid-out page: its header and footer, the part of its section's content that fits (a
/// GroupView), the footnotes referenced there and the objects anchored in its lines. Pages are
/// chained in order (GetNextSibling).
/// </summary>
internal sealed class XmlElement2 : ContainerNodeBase
{
    private readonly DocumentModel document;
    private readonly NodeGroup section;
    private readonly int number;
    private readonly bool firstOfSection;
    private ParagraphElement body;
    private GroupView view;
    private double footnoteHeight;

    public XmlElement2(DocumentModel document, NodeGroup section, int number, bool firstOfSection)
    {
        this.document = document;
        this.section = section;
        this.number = number;
        this.firstOfSection = firstOfSection;
    }

    /// <summary>The document the page belongs to.</summary>
    public override TreeNode Source()
    {
        return document;
    }

    /// <summary>The page's number (1 for the first page).</summary>
    public int GetNumber()
    {
        return number;
    }

    public NodeGroup GetSection()
    {
        return section;
    }

    /// <summary>The page setup of the page's section.</summary>
    public DocumentMetadata GetPageSetup()
    {
        return section.GetStyleSheet();
    }

    public override Padding GetMargins()
    {
        PageMargins margins = GetPageSetup().ambx();
        return new Padding(margins.Left, margins.Top, margins.GetRight(), margins.GetBottom());
    }

    /// <summary>
    /// The area between the page's margins.
    /// </summary>
    public LayoutRect GetContentBounds()
    {
        LayoutRect page = GetBounds();
        Padding margins = GetMargins();
        return new LayoutRect(margins.Left, margins.Top, Math.Max(0d, page.Width - margins.Left - margins.GetRight()), Math.Max(0d, page.Height - margins.Top - margins.GetBottom()));
    }

    /// <summary>
    /// The page's footnote area, where the notes referenced on the page are recorded.
    /// </summary>
    public ParagraphElement GetBody()
    {
        if (body == null)
        {
            body = new ParagraphElement(this);
            Append(body);
            body.Append(new ElementNode(body));
        }
        return body;
    }

    /// <summary>
    /// The header or footer of the kind shown on this page: the first page's where the section has
    /// one, the even pages' on even pages where it has one, else the default one; null where none.
    /// </summary>
    private BodyPart FindPart(bool header)
    {
        BodyPart first = null, even = null, standard = null;
        foreach (BodyPart part in section.GetAnchor())
        {
            switch (part.GetFooterKind())
            {
                case FooterKind.HeaderFirst:
                    if (header) first = part;
                    break;
                case FooterKind.HeaderEven:
                    if (header) even = part;
                    break;
                case FooterKind.HeaderDefault:
                    if (header) standard = part;
                    break;
                case FooterKind.FooterFirst:
                    if (!header) first = part;
                    break;
                case FooterKind.FooterEven:
                    if (!header) even = part;
                    break;
                case FooterKind.FooterDefault:
                    if (!header) standard = part;
                    break;
            }
        }
        if (firstOfSection && first != null)
        {
            return first;
        }
        if (number % 2 == 0 && even != null)
        {
            return even;
        }
        return standard;
    }

    /// <summary>
    /// Lays the page out: header and footer first (the text area lies between them and the
    /// margins), then as much of the section as fits, then the footnotes referenced, at the foot
    /// of the text area. Continue: the section ends on this page; PageFull: it goes on.
    /// Changed: a floating object or the footnotes' room changed, and the page has to be laid out
    /// again.
    /// </summary>
    public override ArrangeResult Arrange(ArrangeContext context)
    {
        ClearChildren();
        body = null;
        view = null;
        DocumentMetadata setup = GetPageSetup();
        SetBounds(new LayoutRect(0d, 0d, setup.GetPageWidth(), setup.GetPageHeight()));
        context.Page = this;
        context.Section = section;
        LayoutRect content = GetContentBounds();
        double top = content.Top;
        double bottom = content.GetBottom();

        BodyPart header = FindPart(true);
        if (header != null)
        {
            ChainNode2 part = header.CreateView(this, context);
            part.SetBounds(new LayoutRect(content.Left, setup.GetHeaderDistance(), content.Width, 0d));
            Append(part);
            part.Arrange(context);
            top = Math.Max(top, part.GetBounds().GetBottom());
        }
        BodyPart footer = FindPart(false);
        if (footer != null)
        {
            ChainNode2 part = footer.CreateView(this, context);
            part.SetBounds(new LayoutRect(content.Left, 0d, content.Width, 0d));
            Append(part);
            part.Arrange(context);
            LayoutRect laid = part.GetBounds();
            double footerTop = GetBounds().Height - setup.GetFooterDistance() - laid.Height;
            part.SetBounds(new LayoutRect(laid.Left, footerTop, laid.Width, laid.Height));
            bottom = Math.Min(bottom, footerTop);
        }

        view = (GroupView)section.CreateView(this, context);
        view.SetBodyArea(new LayoutRect(content.Left, top, content.Width, Math.Max(0d, bottom - top - footnoteHeight)));
        Append(view);
        ArrangeResult result = view.Arrange(context);
        if (result == ArrangeResult.Changed || result == ArrangeResult.Aborted)
        {
            return result;
        }

        ParagraphElement notes = GetBody();
        notes.SetBounds(new LayoutRect(content.Left, 0d, content.Width, 0d));
        ArrangeResult noteResult = notes.Arrange(context);
        if (noteResult == ArrangeResult.Changed)
        {
            return noteResult;
        }
        double height = notes.GetBounds().Height;
        notes.SetBounds(new LayoutRect(content.Left, bottom - height, content.Width, height));
        if (Math.Abs(height - footnoteHeight) > 0.01d)
        {
            // The text area has to leave room for the notes: lay the page out again.
            footnoteHeight = height;
            return ArrangeResult.Changed;
        }
        return result;
    }

    /// <summary>
    /// The objects anchored in the page's lines, in the order they are stacked.
    /// </summary>
    private List<AnchoredPopup> GetFloatingObjects()
    {
        List<AnchoredPopup> floating = new List<AnchoredPopup>();
        foreach (ChainNode2 node in GetDescendants(false))
        {
            if (node is AnchoredPopup)
            {
                floating.Add((AnchoredPopup)node);
            }
        }
        floating.Sort((a, b) => a.GetHost().GetZOrder().CompareTo(b.GetHost().GetZOrder()));
        return floating;
    }

    /// <summary>
    /// Draws the page: the objects behind the text, the content, then the other objects.
    /// </summary>
    public override void Paint(Canvas canvas, PaintArgs args, Matrix2D transform)
    {
        args.Page = this;
        args.Section = section;
        List<AnchoredPopup> floating = GetFloatingObjects();
        foreach (AnchoredPopup popup in floating)
        {
            if (popup.GetHost().GetWrapping() == Alignment2.BehindText)
            {
                popup.Paint(canvas, args, transform);
            }
        }
        base.Paint(canvas, args, transform);
        foreach (AnchoredPopup popup in floating)
        {
            if (popup.GetHost().GetWrapping() != Alignment2.BehindText)
            {
                popup.Paint(canvas, args, transform);
            }
        }
    }
}
