/*
 * Positions a floating content node relative to an anchor taken from its image layout, then draws
 * it there. Arrange measures the content's drawn extent and picks a horizontal and a vertical
 * reference area from the line, column, paragraph, margins, page or section view. It aligns the
 * extent within each area or offsets it from that area, clamps the result into a limit area and
 * stores it in PlacedBounds. When placement is active and a region map is supplied, the position
 * is also recorded in context.Regions under the content key, and a later Arrange on the same map
 * reuses that entry. Paint draws nothing until Arrange has set PlacedBounds.
 */
using System;
using System.Linq;

internal sealed partial class AnchoredPopup : FloatingNodeBase
{
    public AnchoredPopup(ContainerNodeBase parent, ShapeBase2 shape, ArrangeContext context) : base(parent, shape, LayoutFlags2.None, context)
    {
        PlacedBounds = null;
    }

    public override bool IsModal
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// The cast requires Content's layout to be an ImageLayout; any other layout type throws
    /// InvalidCastException here, which also breaks IsPlacementActive and Arrange.
    /// </summary>
    public ImageLayout GetHost()
    {
        ImageLayout host = (ImageLayout)Content.GetLayout();
        return host;
    }

    /// <summary>
    /// Placement is active for every wrapping mode except BehindText and InFrontOfText. Only active
    /// placement consults the cached region, clamps the position into the limit area and writes a
    /// region into context.Regions.
    /// </summary>
    public bool IsPlacementActive()
    {
        bool active = GetHost().GetWrapping() != Alignment2.BehindText && !(GetHost().GetWrapping() == Alignment2.InFrontOfText);
        return active;
    }

    public override ArrangeResult Arrange(ArrangeContext context)
    {
        bool placementActive = IsPlacementActive();
        RegionData cached = null;

        // A hidden cached region stops arrangement before any bounds change. The lookup also fills
        // cached, which later steps read even when the visibility test fails. With placement
        // inactive, the lookup is short-circuited and cached stays null.
        if (placementActive && context.Regions != null && context.Regions.TryGetValue((NodeKey)Content, out cached) && cached.Visibility == FlagValue.Hidden)
        {
            return ArrangeResult.Skipped;
        }

        LayoutRect parentBounds = GetContainer().GetBounds();
        // The node itself gets zero width and height at the container's left edge. The visible
        // position is held separately in PlacedBounds, which Paint uses.
        SetBounds(new LayoutRect(parentBounds.Left, 0d, 0d, 0d));

        // A cached region is reused as is unless the region map reports IsReversed. In the
        // reversed case the position is computed again and compared with the cached entry near the
        // end.
        if (cached != null && !context.Regions.IsReversed())
        {
            PlacedBounds = cached.First;
            return ArrangeResult.Continue;
        }

        ImageLayout layout = GetHost();
        // The extent is measured from a fresh Matrix2D, so its Left and Top are offsets of the
        // drawn content from the node's origin. Later formulas subtract them so that the drawn
        // edge, not the origin, lands on the target.
        ExtentCollector collector = new ExtentCollector();
        PaintArgs args = new PaintArgs()
        {
            Document = context.Document,
            Options = context.Options,
            Page = context.Page,
            Section = context.Section
        };
        collector.Collect(Content, args, new Matrix2D());
        LayoutRect extent = collector.GetExtent();

        PositionMode horizontal = layout.GetHorizontalPosition();
        LayoutRect horizontalArea = default(LayoutRect);
        // The aiai() value selects the reference area. Only its Left and Width feed the x formulas
        // below, which is why several cases build a rectangle with just Left set. An anchor with
        // no case leaves horizontalArea at default(LayoutRect).
        switch (horizontal.aiai())
        {
            case HorizontalAnchor.Character:
            {
                // The nearest preceding node accepted by MatchLine supplies the left edge. When
                // none matches, this node's own bounds are used instead.
                ChainNode2 line = GetPrecedingNodes(false).FirstOrDefault(DelegateCache.LineFilter ?? (DelegateCache.LineFilter = new Func<ChainNode2, bool>(DelegateCache.Instance.MatchLine)));
                if (line == null)
                {
                    line = this;
                }

                LayoutRect lineBounds = line.GetBounds(DelegateCache.LineBoundsFilter ?? (DelegateCache.LineBoundsFilter = new Predicate<ContainerNodeBase>(DelegateCache.Instance.MatchLine)));
                horizontalArea = new LayoutRect(lineBounds.Left, 0d, 0d, 0d);
                break;
            }
            case HorizontalAnchor.Column:
            {
                // First throws InvalidOperationException when no ancestor matches MatchColumn, so
                // this anchor needs the node to sit inside a column.
                ChainNode2 column = GetAncestors(false).First(DelegateCache.ColumnFilter ?? (DelegateCache.ColumnFilter = new Func<ChainNode2, bool>(DelegateCache.Instance.MatchColumn)));
                horizontalArea = column.GetBounds(DelegateCache.ColumnBoundsFilter ?? (DelegateCache.ColumnBoundsFilter = new Predicate<ContainerNodeBase>(DelegateCache.Instance.MatchColumn)));
                break;
            }
            case HorizontalAnchor.Margin:
                if (context.SectionView != null)
                {
                    horizontalArea = context.SectionView.GetBody().GetBounds(DelegateCache.MarginFilter ?? (DelegateCache.MarginFilter = new Predicate<ContainerNodeBase>(DelegateCache.Instance.MatchContentElement)));
                }
                else
                {
                    horizontalArea = context.Page.GetContentBounds();
                }

                break;
            case HorizontalAnchor.LeftMargin:
            case HorizontalAnchor.InsideMargin:
                if (context.SectionView != null)
                {
                    double left = context.SectionView.GetBounds(DelegateCache.LeftMarginFilter ?? (DelegateCache.LeftMarginFilter = new Predicate<ContainerNodeBase>(DelegateCache.Instance.MatchLeftMargin))).Left;
                    // The left-margin strip starts at the filtered bounds' left edge and is as
                    // wide as the section view's left margin. Without a section view, it starts at
                    // zero and takes the page's left margin as its width.
                    horizontalArea = new LayoutRect(left, 0d, ((ChainNode2)context.SectionView).GetMargins().Left, 0d);
                }
                else
                {
                    horizontalArea = new LayoutRect(0d, 0d, ((ChainNode2)context.Page).GetMargins().Left, 0d);
                }

                break;
            case HorizontalAnchor.RightMargin:
            case HorizontalAnchor.OutsideMargin:
                if (context.SectionView != null)
                {
                    // The right-margin strip ends at the filtered right edge. For a right edge of
                    // 600 and a right margin of 50, the area is Left 550, Width 50. The page
                    // fallback instead starts at the content bounds' right edge.
                    double right = context.SectionView.GetBounds(DelegateCache.RightMarginFilter ?? (DelegateCache.RightMarginFilter = new Predicate<ContainerNodeBase>(DelegateCache.Instance.MatchRightMargin))).GetRight();
                    double marginLeft = right - ((ChainNode2)context.SectionView).GetMargins().GetRight();
                    horizontalArea = new LayoutRect(marginLeft, 0d, ((ChainNode2)context.SectionView).GetMargins().GetRight(), 0d);
                }
                else
                {
                    double contentRight = context.Page.GetContentBounds().GetRight();
                    horizontalArea = new LayoutRect(contentRight, 0d, ((ChainNode2)context.Page).GetMargins().GetRight(), 0d);
                }

                break;
            case HorizontalAnchor.Page:
                if (context.SectionView != null)
                {
                    horizontalArea = context.SectionView.GetBody().GetBounds(DelegateCache.ParentOffsetFilter ?? (DelegateCache.ParentOffsetFilter = new Predicate<ContainerNodeBase>(DelegateCache.Instance.MatchParentOffset)));
                }
                else
                {
                    horizontalArea = context.Page.GetBounds();
                }

                break;
        }

        double x;
        // The kkn() value picks the rule for x. With an area of Left 100, Width 400 and an extent
        // of Left 5, Width 200, Center gives x = 100 + 100 - 5 = 195, so the drawn left edge lands
        // at 200. Right gives x = 295, so the drawn right edge lands at 500.
        switch (horizontal.kkn())
        {
            case LengthRule.Left:
                x = horizontalArea.Left - extent.Left;
                break;
            case LengthRule.Center:
                x = horizontalArea.Left + (horizontalArea.Width - extent.Width) / 2d - extent.Left;
                break;
            case LengthRule.Right:
                x = horizontalArea.Left + horizontalArea.Width - extent.Width - extent.Left;
                break;
            default:
                // Any other rule offsets the node origin from the area's left edge by aiaj(),
                // without subtracting the extent's Left.
                x = horizontalArea.Left + horizontal.aiaj();
                break;
        }

        WrapStyle vertical = layout.GetVerticalPosition();
        LayoutRect verticalArea = default(LayoutRect);
        // The vertical pass mirrors the horizontal one: amct() picks the area, afkh() picks the
        // rule, and only Top and Height are used. An unlisted anchor leaves verticalArea at
        // default(LayoutRect).
        switch (vertical.amct())
        {
            case VerticalAnchor.Line:
            {
                // The line anchor reads its top from the container's bounds filtered by
                // MatchLineBounds, not from a preceding line as the horizontal case does.
                LayoutRect lineBounds = GetContainer().GetBounds(DelegateCache.LineTopFilter ?? (DelegateCache.LineTopFilter = new Predicate<ContainerNodeBase>(DelegateCache.Instance.MatchLineBounds)));
                verticalArea = new LayoutRect(0d, lineBounds.Top, 0d, 0d);
                break;
            }
            case VerticalAnchor.Paragraph:
            {
                // First throws InvalidOperationException when no ancestor matches
                // MatchContentElement.
                ChainNode2 paragraph = GetAncestors(false).First(DelegateCache.ContentElementFilter ?? (DelegateCache.ContentElementFilter = new Func<ChainNode2, bool>(DelegateCache.Instance.MatchContentElement)));
                LayoutRect paragraphBounds = paragraph.GetBounds(DelegateCache.ParagraphFilter ?? (DelegateCache.ParagraphFilter = new Predicate<ContainerNodeBase>(DelegateCache.Instance.MatchParagraphBounds)));
                verticalArea = new LayoutRect(0d, paragraphBounds.Top, 0d, 0d);
                break;
            }
            case VerticalAnchor.Margin:
                if (context.SectionView != null)
                {
                    verticalArea = context.SectionView.GetBody().GetBounds(DelegateCache.VerticalMarginFilter ?? (DelegateCache.VerticalMarginFilter = new Predicate<ContainerNodeBase>(DelegateCache.Instance.MatchVerticalMargin)));
                }
                else
                {
                    verticalArea = context.Page.GetContentBounds();
                }

                break;
            case VerticalAnchor.TopMargin:
            case VerticalAnchor.InsideMargin:
                if (context.SectionView != null)
                {
                    double top = context.SectionView.GetBounds(DelegateCache.TopMarginFilter ?? (DelegateCache.TopMarginFilter = new Predicate<ContainerNodeBase>(DelegateCache.Instance.MatchTopMargin))).Top;
                    verticalArea = new LayoutRect(0d, top, 0d, ((ChainNode2)context.SectionView).GetMargins().Top);
                }
                else
                {
                    verticalArea = new LayoutRect(0d, 0d, 0d, ((ChainNode2)context.Page).GetMargins().Top);
                }

                break;
            case VerticalAnchor.BottomMargin:
            case VerticalAnchor.OutsideMargin:
                if (context.SectionView != null)
                {
                    double bottom = context.SectionView.GetBounds(DelegateCache.BottomMarginFilter ?? (DelegateCache.BottomMarginFilter = new Predicate<ContainerNodeBase>(DelegateCache.Instance.MatchBottomMargin))).GetBottom();
                    double marginTop = bottom - ((ChainNode2)context.SectionView).GetMargins().GetBottom();
                    // The bottom strip's top is the filtered bottom minus the bottom margin; for
                    // example, 800 - 60 gives Top 740 with Height 60. The page fallback measures
                    // from the page height instead.
                    verticalArea = new LayoutRect(0d, marginTop, 0d, ((ChainNode2)context.SectionView).GetMargins().GetBottom());
                }
                else
                {
                    double pageHeight = context.Page.GetBounds().Height;
                    double marginTop = pageHeight - ((ChainNode2)context.Page).GetMargins().GetBottom();
                    verticalArea = new LayoutRect(0d, marginTop, 0d, ((ChainNode2)context.Page).GetMargins().GetBottom());
                }

                break;
            case VerticalAnchor.Page:
                if (context.SectionView != null)
                {
                    verticalArea = context.SectionView.GetBody().GetBounds(DelegateCache.FooterBoundsFilter ?? (DelegateCache.FooterBoundsFilter = new Predicate<ContainerNodeBase>(DelegateCache.Instance.MatchFooterBounds)));
                }
                else
                {
                    verticalArea = context.Page.GetBounds();
                }

                break;
        }

        double y;
        switch (vertical.afkh())
        {
            // Inside shares the Top formula and Outside shares the Bottom formula, matching how
            // the margin anchors pair them above.
            case LineRule.Top:
            case LineRule.Inside:
                y = verticalArea.Top - extent.Top;
                break;
            case LineRule.Center:
                y = verticalArea.Top + (verticalArea.Height - extent.Height) / 2d - extent.Top;
                break;
            case LineRule.Bottom:
            case LineRule.Outside:
                y = verticalArea.Top + verticalArea.Height - extent.Height - extent.Top;
                break;
            default:
                y = verticalArea.Top + vertical.amcu();
                break;
        }

        // Clamping runs only for active placement. Right is checked before left, so when the
        // extent is wider than the limit, the left clamp wins and the drawn left edge sits on
        // limit.Left. Bottom and top follow the same order.
        if (placementActive && (context.SectionView != null || context.Page != null))
        {
            LayoutRect limit = context.SectionView != null ? context.SectionView.GetBounds(DelegateCache.ClampAreaFilter ?? (DelegateCache.ClampAreaFilter = new Predicate<ContainerNodeBase>(DelegateCache.Instance.MatchClampArea))) : context.Page.GetBounds();
            if (x + extent.Left + extent.Width > limit.GetRight())
            {
                // For example, with a limit right edge of 500, an extent of Left 5, Width 200 and
                // x = 320, the drawn right edge would be 525, so x becomes 500 - 200 - 5 = 295.
                x = limit.GetRight() - extent.Width - extent.Left;
            }

            if (x + extent.Left < limit.Left)
            {
                x = limit.Left - extent.Left;
            }

            if (y + extent.Top + extent.Height > limit.GetBottom())
            {
                y = limit.GetBottom() - extent.Height - extent.Top;
            }

            if (y + extent.Top < limit.Top)
            {
                y = limit.Top - extent.Top;
            }
        }

        // PlacedBounds keeps the node origin (x, y) together with the extent's size, not the drawn
        // rectangle's position.
        PlacedBounds = new LayoutRect(x, y, extent.Width, extent.Height);

        // Inactive placement or a missing region map ends here without touching the map.
        if (!placementActive || context.Regions == null)
        {
            return ArrangeResult.Continue;
        }

        if (cached != null)
        {
            // A cached region reaches this point only when the map reported IsReversed. An equal
            // position reports Continue and a different one reports Changed; the stored entry is
            // left as it was.
            return cached.First == PlacedBounds.Value ? ArrangeResult.Continue : ArrangeResult.Changed;
        }

        RegionData region = new RegionData();
        region.First = PlacedBounds.Value;
        // Second is the area actually covered by drawing: the origin shifted by the extent's Left
        // and Top.
        region.Second = new LayoutRect(x + extent.Left, y + extent.Top, extent.Width, extent.Height);
        // A grid is built only for Tight and Square wrapping, translated by the same (x, y)
        // origin.
        if (layout.GetWrapping() == Alignment2.Tight || layout.GetWrapping() == Alignment2.Square)
        {
            region.Grid = collector.BuildGrid(new Matrix2D(x, y));
        }

        // Add runs only when no entry was found for this key earlier, and adding the new entry
        // makes Arrange report Changed.
        context.Regions.Add((NodeKey)Content, region);
        return ArrangeResult.Changed;
    }

    public override void Paint(Canvas canvas, PaintArgs args, Matrix2D transform)
    {
        // Nothing is drawn until Arrange has stored a position. A Skipped result leaves
        // PlacedBounds as it was before.
        if (!PlacedBounds.HasValue)
        {
            return;
        }

        // Translate is applied to the result of Clone rather than to the argument.
        transform = transform.Clone();
        transform.Translate(PlacedBounds.Value.Left, PlacedBounds.Value.Top);
        // Content is rendered at its layout size, shifted by the origin in PlacedBounds.
        Content.Render(canvas, args, Content.GetLayout().GetSize(), transform);
    }

    [Serializable]
    private sealed partial class DelegateCache
    {
        /// <summary>
        /// Each delegate field starts null and is filled on its first use in Arrange through the ??
        /// assignment, then reused by later calls. All of them bind to methods of Instance.
        /// </summary>
        public static Func<ChainNode2, bool> LineFilter;
        public static Predicate<ContainerNodeBase> LineBoundsFilter;
        public static Func<ChainNode2, bool> ColumnFilter;
        public static Predicate<ContainerNodeBase> ColumnBoundsFilter;
        public static Predicate<ContainerNodeBase> MarginFilter;
        public static Predicate<ContainerNodeBase> LeftMarginFilter;
        public static Predicate<ContainerNodeBase> RightMarginFilter;
        public static Predicate<ContainerNodeBase> ParentOffsetFilter;
        public static Predicate<ContainerNodeBase> LineTopFilter;
        public static Func<ChainNode2, bool> ContentElementFilter;
        public static Predicate<ContainerNodeBase> ParagraphFilter;
        public static Predicate<ContainerNodeBase> VerticalMarginFilter;
        public static Predicate<ContainerNodeBase> TopMarginFilter;
        public static Predicate<ContainerNodeBase> BottomMarginFilter;
        public static Predicate<ContainerNodeBase> FooterBoundsFilter;
        public static Predicate<ContainerNodeBase> ClampAreaFilter;
        public static readonly DelegateCache Instance = new DelegateCache();

        public DelegateCache()
        {
        }
    }
}
