using System.Collections.Generic;

/// <summary>
/// A layout node that holds other layout nodes: its children are the run of chain nodes from
/// firstChild on whose container is this node. A child is appended after the node this container
/// appended last, which, for an empty container that goes on laying out the element of the
/// container before it in its chain, is that container's last child: so a paragraph's lines and
/// a line's glyphs form one chain across pages.
/// </summary>
internal abstract partial class ContainerNodeBase
{
    private ChainNode2 firstChild;

    protected ContainerNodeBase()
    {
    }

    protected ContainerNodeBase(ContainerNodeBase container) : base(container)
    {
    }

    public ChainNode2 FirstChild()
    {
        return firstChild;
    }

    internal void SetFirstChild(ChainNode2 value)
    {
        firstChild = value;
    }

    public ChainNode2 LastChild()
    {
        ChainNode2 last = null;
        for (ChainNode2 child = firstChild; child != null && child.GetContainer() == this; child = child.GetNextSibling())
        {
            last = child;
        }
        return last;
    }

    public bool HasChildren()
    {
        return firstChild != null;
    }

    /// <summary>
    /// The node a new child is appended after: the last child, or, while this container is empty,
    /// the last child of the container before it in the chain that lays out the same element.
    /// Null where the new child starts a chain.
    /// </summary>
    public ChainNode2 LastAppended()
    {
        for (ContainerNodeBase node = this; node != null; )
        {
            ChainNode2 last = node.LastChild();
            if (last != null)
            {
                return last;
            }
            ContainerNodeBase before = node.GetPreviousFragment() as ContainerNodeBase;
            if (before == null)
            {
                return null;
            }
            node = before;
        }
        return null;
    }

    /// <summary>
    /// Adds child as the last child.
    /// </summary>
    public void Append(ChainNode2 child)
    {
        ChainNode2 after = LastAppended();
        child.SetContainer(this);
        child.LinkAfter(after);
        if (firstChild == null)
        {
            firstChild = child;
        }
    }

    /// <summary>
    /// Removes all children.
    /// </summary>
    public void ClearChildren()
    {
        ChainNode2 child = firstChild;
        while (child != null && child.GetContainer() == this)
        {
            ChainNode2 following = child.GetNextSibling();
            child.Remove();
            child = following;
        }
        firstChild = null;
    }

    /// <summary>
    /// The union of the children's bounds (in this container's coordinates), or an empty rectangle
    /// at the origin.
    /// </summary>
    public LayoutRect GetChildrenBounds()
    {
        bool any = false;
        double left = 0d, top = 0d, right = 0d, bottom = 0d;
        foreach (ChainNode2 child in GetDirectChildren())
        {
            LayoutRect bounds = child.GetBounds();
            if (!any)
            {
                left = bounds.Left;
                top = bounds.Top;
                right = bounds.GetRight();
                bottom = bounds.GetBottom();
                any = true;
                continue;
            }
            left = System.Math.Min(left, bounds.Left);
            top = System.Math.Min(top, bounds.Top);
            right = System.Math.Max(right, bounds.GetRight());
            bottom = System.Math.Max(bottom, bounds.GetBottom());
        }
        return new LayoutRect(left, top, right - left, bottom - top);
    }

    /// <summary>
    /// A container goes on where its last child goes on.
    /// </summary>
    public override bool IsContinued
    {
        get
        {
            ChainNode2 last = LastChild();
            return last != null && last.IsContinued;
        }
    }

    /// <summary>
    /// Draws the children, each in this container's coordinates (moved to its bounds).
    /// </summary>
    public override void Paint(Canvas canvas, PaintArgs args, Matrix2D transform)
    {
        foreach (ChainNode2 child in GetDirectChildren())
        {
            child.Paint(canvas, args, transform);
        }
    }
}
