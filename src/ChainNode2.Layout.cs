using System;
using System.Collections.Generic;

/// <summary>
/// A node of the page layout: the paginator's view of a part of the document (a page, a column, a
/// paragraph, a line, a glyph …). It sits in a container (its parent view) at bounds given in the
/// container's coordinates, and in a chain: the nodes of one kind of the same document element are
/// linked in layout order, so a paragraph's lines, or the rows of a table, run on from one page to
/// the next. A container's children are the run of chain nodes, from its first child on, whose
/// container is that container.
/// </summary>
internal abstract partial class ChainNode2
{
    private ContainerNodeBase container;
    private ChainNode2 previous;
    private ChainNode2 next;
    private LayoutRect bounds;

    protected ChainNode2()
    {
    }

    protected ChainNode2(ContainerNodeBase container)
    {
        this.container = container;
    }

    /// <summary>
    /// The view this node is laid out in, or null for a page (or a frame laid out on its own).
    /// </summary>
    public ContainerNodeBase GetContainer()
    {
        return container;
    }

    internal void SetContainer(ContainerNodeBase value)
    {
        container = value;
    }

    /// <summary>
    /// The node before this one in its chain (it may sit in another container), or null.
    /// </summary>
    public ChainNode2 GetPreviousSibling()
    {
        return previous;
    }

    /// <summary>
    /// The node after this one in its chain (it may sit in another container), or null.
    /// </summary>
    public ChainNode2 GetNextSibling()
    {
        return next;
    }

    /// <summary>
    /// The node before this one in the same container, or null.
    /// </summary>
    public ChainNode2 GetPrevious()
    {
        return previous != null && previous.container == container ? previous : null;
    }

    /// <summary>
    /// The node after this one in the same container, or null.
    /// </summary>
    public ChainNode2 GetNext()
    {
        return next != null && next.container == container ? next : null;
    }

    /// <summary>
    /// The document node this view lays out; a view without one of its own lays out its
    /// container's.
    /// </summary>
    public virtual TreeNode Source()
    {
        return container != null ? container.Source() : null;
    }

    /// <summary>
    /// The document node of the outermost view: the document for a page.
    /// </summary>
    public TreeNode GetRoot()
    {
        ChainNode2 node = this;
        while (node.container != null)
        {
            node = node.container;
        }
        return node.Source();
    }

    /// <summary>
    /// The page this node is laid out on, or null where it is laid out on no page (a measuring
    /// pass, a frame drawn on its own).
    /// </summary>
    public XmlElement2 GetOwnerPage()
    {
        foreach (ChainNode2 node in GetAncestors(true))
        {
            if (node is XmlElement2)
            {
                return (XmlElement2)node;
            }
        }
        return null;
    }

    /// <summary>
    /// The bounds in the container's coordinates (points, y downwards).
    /// </summary>
    public LayoutRect GetBounds()
    {
        return bounds;
    }

    public void SetBounds(LayoutRect value)
    {
        bounds = value;
    }

    /// <summary>
    /// The bounds moved out through the containers that climb accepts, from the nearest on: the
    /// result is in the coordinates of the first container it does not accept (of the page where
    /// it accepts all).
    /// </summary>
    public LayoutRect GetBounds(Predicate<ContainerNodeBase> climb)
    {
        LayoutRect result = bounds;
        for (ContainerNodeBase node = container; node != null && climb(node); node = node.container)
        {
            result = new LayoutRect(result.Left + node.bounds.Left, result.Top + node.bounds.Top, result.Width, result.Height);
        }
        return result;
    }

    /// <summary>
    /// The space kept free around the node's content (a paragraph's space before and after, a
    /// page's margins).
    /// </summary>
    public virtual Padding GetMargins()
    {
        return new Padding(0d, 0d, 0d, 0d);
    }

    /// <summary>
    /// True where the element laid out here goes on in a later node of the chain (a paragraph on
    /// the next page, a line ended by wrapping rather than by the paragraph's end).
    /// </summary>
    public virtual bool IsContinued
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// True where no earlier node of the chain lays out the same element: the first line of a
    /// paragraph, the first part of a table.
    /// </summary>
    public bool IsFirstFragment()
    {
        return GetPreviousFragment() == null;
    }

    /// <summary>
    /// The node before this one in the chain that lays out the same element (the part of it on
    /// the page or in the line before), passing over nodes of other elements laid out in the same
    /// parent element (the other cells of a table row); null where there is none.
    /// </summary>
    public ChainNode2 GetPreviousFragment()
    {
        TreeNode source = Source();
        ChainNode2 node = previous;
        while (node != null && node.Source() != source && node.container != null && container != null && node.container.Source() == container.Source())
        {
            node = node.previous;
        }
        return node != null && node.Source() == source ? node : null;
    }

    /// <summary>
    /// Lays the node out in its container; the result tells the container how to go on.
    /// </summary>
    public abstract ArrangeResult Arrange(ArrangeContext context);

    /// <summary>
    /// Draws the node; transform maps the container's coordinates to the canvas.
    /// </summary>
    public abstract void Paint(Canvas canvas, PaintArgs args, Matrix2D transform);

    /// <summary>
    /// The width the node's content needs (for measuring passes).
    /// </summary>
    public virtual double ContentWidth()
    {
        return bounds.GetRight();
    }

    /// <summary>
    /// True where node lays out the same content as this node, so that the chain can be joined
    /// there after a part of the layout was done again.
    /// </summary>
    public virtual bool MatchesNode(ChainNode2 node)
    {
        return node != null && node.Source() == Source();
    }

    /// <summary>
    /// Makes node the next one in this node's chain.
    /// </summary>
    public virtual void AttachTo(ChainNode2 node)
    {
        if (next != null && next.previous == this)
        {
            next.previous = null;
        }
        next = node;
        if (node != null)
        {
            if (node.previous != null && node.previous.next == node)
            {
                node.previous.next = null;
            }
            node.previous = this;
        }
    }

    /// <summary>
    /// Puts this node into the chain after after (at the chain's head where after is null).
    /// </summary>
    internal void LinkAfter(ChainNode2 after)
    {
        previous = after;
        if (after != null)
        {
            next = after.next;
            after.next = this;
            if (next != null)
            {
                next.previous = this;
            }
        }
    }

    /// <summary>
    /// Takes the node out of its container and its chain.
    /// </summary>
    public void Remove()
    {
        if (container != null && container.FirstChild() == this)
        {
            container.SetFirstChild(next != null && next.container == container ? next : null);
        }
        if (previous != null)
        {
            previous.next = next;
        }
        if (next != null)
        {
            next.previous = previous;
        }
        previous = null;
        next = null;
    }

    /// <summary>
    /// Removes the nodes after this one in the same container.
    /// </summary>
    public void TruncateAfter()
    {
        ChainNode2 node = GetNext();
        while (node != null)
        {
            ChainNode2 following = node.GetNext();
            node.Remove();
            node = following;
        }
    }

    /// <summary>
    /// The nodes before this one in the same container, nearest first.
    /// </summary>
    public IEnumerable<ChainNode2> GetPrecedingNodes(bool includeSelf)
    {
        for (ChainNode2 node = includeSelf ? this : GetPrevious(); node != null; node = node.GetPrevious())
        {
            yield return node;
        }
    }

    /// <summary>
    /// The nodes after this one in the same container.
    /// </summary>
    public IEnumerable<ChainNode2> GetFollowingNodes(bool includeSelf)
    {
        for (ChainNode2 node = includeSelf ? this : GetNext(); node != null; node = node.GetNext())
        {
            yield return node;
        }
    }

    /// <summary>
    /// The nodes before this one in its chain, nearest first, whatever their container.
    /// </summary>
    public IEnumerable<ChainNode2> GetPreviousSiblings(bool includeSelf)
    {
        for (ChainNode2 node = includeSelf ? this : previous; node != null; node = node.previous)
        {
            yield return node;
        }
    }

    /// <summary>
    /// The nodes after this one in its chain, whatever their container.
    /// </summary>
    public IEnumerable<ChainNode2> GetFollowingSiblings(bool includeSelf)
    {
        for (ChainNode2 node = includeSelf ? this : next; node != null; node = node.next)
        {
            yield return node;
        }
    }

    /// <summary>
    /// The parts of the element laid out here, from the first one on (this one among them unless
    /// includeSelf is false).
    /// </summary>
    public IEnumerable<ChainNode2> GetFragments(bool includeSelf)
    {
        List<ChainNode2> fragments = new List<ChainNode2>();
        for (ChainNode2 node = this; node != null; node = node.GetPreviousFragment())
        {
            if (includeSelf || node != this)
            {
                fragments.Add(node);
            }
        }
        fragments.Reverse();
        foreach (ChainNode2 node in fragments)
        {
            yield return node;
        }
    }

    /// <summary>
    /// The containers of this node, nearest first.
    /// </summary>
    public IEnumerable<ChainNode2> GetAncestors(bool includeSelf)
    {
        if (includeSelf)
        {
            yield return this;
        }
        for (ContainerNodeBase node = container; node != null; node = node.container)
        {
            yield return node;
        }
    }
}
