/*
 * Lays out one element group as a bordered block inside a container and paints it. Arrange works
 * out the block's spacing and which borders it keeps, then keeps appending ContainerNode3 rows fed
 * with the element's inlines until a row stops returning Continue. It answers with a result that
 * tells the caller whether the block fit, filled the page, must break first, or does not fit.
 * UpdateBounds then sets the height from the last row plus the bottom margin. Paint draws the
 * shading and the four border lines from the borders array and the merge flags that Arrange set.
 */
using System;
using System.Linq;

internal sealed partial class ConnectorLayoutNode : ContainerNodeBase
{
    private ElementGroup element;
    private BorderInfo borderInfo;
    /// <summary>
    /// Top holds spacing before plus the top border's width and space, and Bottom holds the same
    /// for after. Arrange sets them, and UpdateBounds zeroes Bottom on a continued fragment.
    /// </summary>
    private Padding bounds;
    /// <summary>
    /// Paint reads entries 0 to 3 as left, top, right and bottom. Entry 4 is copied into the bottom
    /// slot when the next group merges, and is cleared otherwise.
    /// </summary>
    private Alignment4[] borders;
    /// <summary>
    /// Set when the top border is dropped to join the previous group. Paint then starts the frame
    /// at this node's top edge.
    /// </summary>
    private bool topBorderMerged;
    private bool bottomBorderMerged;

    public ConnectorLayoutNode(ContainerNodeBase previous, ElementGroup element) : base(previous)
    {
        this.element = element;
        borderInfo = element.GetParagraphFormat().Clone(true);
        // The array is cloned so that Arrange can overwrite entries without writing into the array
        // the format returned.
        borders = (Alignment4[])element.GetParagraphFormat().GetBorders(true).Clone();
        topBorderMerged = bottomBorderMerged = false;
    }

    public override TreeNode Source() => element;

    public BorderInfo LayoutState() => borderInfo;

    /// <summary>
    /// With no children this is false, since LastChild is null.
    /// </summary>
    public override bool IsContinued => LastChild() != null && LastChild().IsContinued;

    public override Padding GetMargins() => bounds;

    public Alignment4[] Borders() => borders;

    /// <summary>
    /// Visits descendants that pass ChildFilter. For popups with active placement it marks the
    /// matching region visible. For items with a target that are not notes, it sets the first
    /// matching link's Status from Unset to Set.
    /// </summary>
    public void ApplyLinkFlags(ArrangeContext context)
    {
        foreach (IListItem item in GetDescendants(false).Where(ChildFilter))
        {
            if (item is AnchoredPopup popup && popup.IsPlacementActive() && context.Regions != null)
            {
                if (context.Regions.TryGetValue((NodeKey)(item.Source() as ShapeBase2), out RegionData region))
                    region.Visibility = FlagValue.Set;
            }
            else if (item.HasTarget())
            {
                var currentNode = (AttributeNode)item.Source().ajnl();
                if (currentNode.GetNoteKind() != default)
                    continue;

                LinkInfo link = context.Links.FirstOrDefault(l => IsLinkTarget(l, currentNode));
                if (link != null)
                {
                    // Under ForceFit the link is always marked visited, but its status is left
                    // alone when the block's bottom is at or below the top of the page's content
                    // bounds.
                    if (context.ForceFit)
                    {
                        link.IsVisited = true;
                        LayoutRect rect = GetBounds(ParentPredicate);
                        if (rect.GetBottom() >= context.Page.GetContentBounds().Top)
                            continue;
                    }
                    if (link.Status == FlagValue.Unset)
                        link.Status = FlagValue.Set;
                }
            }
        }
    }

    /// <summary>
    /// Must run after at least one row has been appended, because it reads LastChild's bounds.
    /// </summary>
    public void UpdateBounds(ArrangeContext context)
    {
        // A fragment that continues elsewhere loses its bottom border and bottom margin, so no
        // closing edge is drawn where the block is split.
        if (IsContinued)
        {
            borders[3] = Alignment4.Empty;
            bounds = new Padding(bounds.Left, bounds.Top, bounds.GetRight(), 0d);
        }

        LayoutRect rect = GetBounds();
        // Height is the last row's bottom plus the bottom margin. For example, a bottom of 120
        // plus a margin of 6 gives 126.
        SetBounds(new LayoutRect(rect.Left, rect.Top, rect.Width, LastChild().GetBounds().GetBottom() + GetMargins().GetBottom()));

        // Width only grows here, up to the rightmost right edge among direct children. It never
        // shrinks.
        if (context.ExpandToContent)
        {
            double width = GetBounds().Width;
            foreach (ContainerNode3 child in GetDirectChildren())
                width = Math.Max(width, child.GetBounds().GetRight());
            rect = GetBounds();
            SetBounds(new LayoutRect(rect.Left, rect.Top, width, rect.Height));
        }
    }

    /// <summary>
    /// Returns the first breakpoint, in enumeration order, that lies past position and is neither
    /// Clear nor None. For example, with position 40, a Clear at 36 is skipped and a Left at 72 is
    /// returned.
    /// </summary>
    public Breakpoint? FindItemBeyond(double position)
    {
        foreach (Breakpoint breakpoint in element.GetParagraphFormat().ajmm().nxm())
        {
            if (breakpoint.GetKind() == BreakKind.Clear)
                continue;
            if (breakpoint.GetPosition() > position && breakpoint.GetKind() != BreakKind.None)
                return breakpoint;
        }
        return null;
    }

    private bool HasSameIndents(ElementGroup other)
    {
        BorderInfo otherInfo = other.GetParagraphFormat().Clone(true);
        // The effective left edge is the smaller of the left indent and left plus first-line
        // indent, so a hanging indent counts. For example, left 36 with first-line -18 gives 18.
        double left = Math.Min(borderInfo.LeftIndent.Value, borderInfo.LeftIndent.Value + borderInfo.FirstLineIndent.Value);
        double right = borderInfo.RightIndent.Value;
        double otherLeft = Math.Min(otherInfo.LeftIndent.Value, otherInfo.LeftIndent.Value + otherInfo.FirstLineIndent.Value);
        double otherRight = otherInfo.RightIndent.Value;
        return left == otherLeft && right == otherRight;
    }

    private bool HasSameBorders(ElementGroup other)
    {
        Alignment4[] own = element.GetParagraphFormat().GetBorders(true);
        Alignment4[] others = other.GetParagraphFormat().GetBorders(true);
        // Borders that are all zero against borders that are all set never match. Otherwise
        // entries are compared one by one over own's length.
        if (own.All(BorderAllZero) && others.All(BorderAllSet))
            return false;

        for (int i = 0; i < own.Length; i++)
        {
            if (own[i] != others[i])
                return false;
        }
        return true;
    }

    private double GetSpacingAfter()
    {
        ElementGroup next = element.GetNextGroup(false);
        if (next != null)
        {
            // With contextual spacing, a neighbour that uses the very same style object suppresses
            // the spacing entirely.
            if (LayoutState().ContextualSpacing.Value && ReferenceEquals(next.GetParagraphFormat().GetStyle(), element.GetParagraphFormat().GetStyle()))
                return 0d;

            if (LayoutState().AutoSpacingAfter.Value)
            {
                // Auto spacing is 14 under HTML auto spacing and 5 otherwise.
                double autoSpacing = element.squ().alqp().UsesHtmlAutoSpacing() ? 14d : 5d;
                ChainNode first = element.FindFirst(false);
                // The && binds tighter than ||, so the result is 0 when there is no first node, or
                // when the first node is the next group and both are numbered.
                return first == null || ReferenceEquals(first, next) && element.GetListFormat().HasNumbering() && next.GetListFormat().HasNumbering() ? 0d : autoSpacing;
            }
            return LayoutState().SpaceAfter.Value;
        }
        // The last group gets no auto spacing after, only its explicit SpaceAfter.
        return LayoutState().AutoSpacingAfter.Value ? 0d : LayoutState().SpaceAfter.Value;
    }

    private double GetSpacingBefore()
    {
        ElementGroup previous = element.GetPreviousGroup(false);
        if (previous != null)
        {
            if (LayoutState().ContextualSpacing.Value && ReferenceEquals(previous.GetParagraphFormat().GetStyle(), element.GetParagraphFormat().GetStyle()))
                return 0d;

            ChainNode last = element.FindLast(false);
            double autoSpacing = element.squ().alqp().UsesHtmlAutoSpacing() ? 14d : 5d;
            // When there is no last node or it is a table, the space before is not collapsed
            // against the previous group's space after.
            if (last == null || last is TableElement2)
                return LayoutState().AutoSpacingBefore.Value ? (last == null ? 0d : autoSpacing) : LayoutState().SpaceBefore.Value;

            double before = LayoutState().AutoSpacingBefore.Value
                ? (element.GetListFormat().HasNumbering() && previous.GetListFormat().HasNumbering() ? 0d : autoSpacing)
                : LayoutState().SpaceBefore.Value;
            BorderInfo previousInfo = previous.GetParagraphFormat().Clone(true);
            double previousAfter = previousInfo.AutoSpacingAfter.Value
                ? (previous.GetListFormat().HasNumbering() && element.GetListFormat().HasNumbering() ? 0d : autoSpacing)
                : previousInfo.SpaceAfter.Value;
            // Space before overlaps the previous group's space after, and only the excess is
            // added. Before 12 and previous after 8 give 4, while before 6 and after 10 give 0.
            return Math.Max(0d, before - previousAfter);
        }
        return LayoutState().AutoSpacingBefore.Value ? 0d : LayoutState().SpaceBefore.Value;
    }

    public override ArrangeResult Arrange(ArrangeContext context)
    {
        // When the next section exists and this is the empty last paragraph of the current
        // section (the one that holds the section break), the node takes up zero height at the
        // previous bottom and reports the page full, so the next section starts on a new page.
        if (context.PaginateBlocks && context.Frame == null && context.Section.sqv() != null && element.sqv() == null && element.IsEmpty(false))
        {
            double emptyTop = GetPrevious() == null ? 0d : GetPrevious().GetBounds().GetBottom();
            SetBounds(new LayoutRect(0d, emptyTop, GetContainer().GetBounds().Width, 0d));
            return ArrangeResult.PageFull;
        }

        // Only the first fragment honours a page break before, and only once. The node takes
        // itself out of the tree and returns BreakBefore.
        if (!context.BreakApplied && context.PaginateBlocks && LayoutState().PageBreakBefore.Value && IsFirstFragment())
        {
            Remove();
            return ArrangeResult.BreakBefore;
        }

        // Continuation fragments never draw a top border. A first fragment drops it when the
        // previous group has the same borders and indents, so the two frames join.
        if (!IsFirstFragment())
        {
            borders[1] = Alignment4.Empty;
        }
        else if (element.ajnk() is ElementGroup previousGroup && HasSameBorders(previousGroup) && HasSameIndents(previousGroup))
        {
            borders[1] = Alignment4.Empty;
            topBorderMerged = true;
        }

        // When merged with the next group, the bottom slot takes entry 4's value in place of the
        // closing bottom border.
        if (element.sqv() is ElementGroup nextGroup && HasSameBorders(nextGroup) && HasSameIndents(nextGroup))
        {
            borders[3] = borders[4];
            bottomBorderMerged = true;
        }
        else
        {
            borders[4] = Alignment4.Empty;
        }

        double spacingBefore = 0d;
        // Space before applies only to a first fragment, and only when there is a previous node,
        // no owner page, a paginated page break before, or a frame.
        if (IsFirstFragment() && (GetPrevious() != null || GetOwnerPage() == null || context.PaginateBlocks && LayoutState().PageBreakBefore.Value || context.Frame != null))
            spacingBefore = GetSpacingBefore() + borders[1].GetWidth() + borders[1].GetSpace();
        double spacingAfter = GetSpacingAfter() + borders[3].GetWidth() + borders[3].GetSpace();
        bounds = new Padding(0d, spacingBefore, 0d, spacingAfter);

        double top = GetPrevious() == null ? 0d : GetPrevious().GetBounds().GetBottom();
        // For example, a container 468 wide with left 36, first-line -18 and right 0 gives left 18
        // and width 450. The width is floored at 0.
        double left = Math.Min(borderInfo.LeftIndent.Value, borderInfo.LeftIndent.Value + borderInfo.FirstLineIndent.Value);
        double right = GetContainer().GetBounds().Width - LayoutState().RightIndent.Value;
        if (context.CollapseWidth)
            SetBounds(new LayoutRect(left, top, 0d, 0d));
        else
            SetBounds(new LayoutRect(left, top, Math.Max(0d, right - left), 0d));

        // Nodes is assigned on this clone rather than on context.
        ArrangeContext childContext = context.Clone();
        LayoutRect initialRect = GetBounds();
        bool lastPartEmpty = false;
        int pass = 0;

        var siblings = Source().ajnm();
        // An inline-free last element among several siblings under a DetailNode returns Continue
        // without adding any row.
        if (!HasChildren() && GetContainer() is DetailNode && siblings.Count > 1
            && ReferenceEquals(siblings[siblings.Count - 1], Source()) && element.GetInlines().Count == 0)
            return ArrangeResult.Continue;

        ArrangeResult result;
        // Each pass appends a fresh row, and pass counts the rows that finished without
        // overflowing.
        do
        {
            var row = new ContainerNode3(this);
            Append(row);
            childContext.Nodes = element.GetInlines();
            result = row.Arrange(childContext);
            // If the first row overflows without ForceFit, the whole block is refused. With
            // ForceFit the bounds go back to initialRect and the row is kept.
            if (result == ArrangeResult.DoesNotFit && pass == 0)
            {
                if (!context.ForceFit)
                    return ArrangeResult.DoesNotFit;
                SetBounds(initialRect);
            }

            ArrangeResult finish = row.Finish(context, result == ArrangeResult.DoesNotFit && (!context.ForceFit || pass > 0));
            if (finish == ArrangeResult.Aborted)
                return finish;

            // An overflowing row after the first is removed, and lastPartEmpty records that it was
            // not continued.
            if (finish == ArrangeResult.DoesNotFit || result == ArrangeResult.DoesNotFit)
            {
                if (pass == 0 && !context.ForceFit)
                    return ArrangeResult.DoesNotFit;
                if (pass > 0)
                {
                    lastPartEmpty = !row.IsContinued;
                    row.Remove();
                }
                result = ArrangeResult.DoesNotFit;
                break;
            }
            pass++;
        } while (result == ArrangeResult.Continue);

        if (result == ArrangeResult.DoesNotFit)
        {
            // Under ForceFit with at most two rows kept, the node reports PageFull with whatever
            // fit.
            if (pass <= 2 && context.ForceFit)
            {
                UpdateBounds(context);
                return ArrangeResult.PageFull;
            }
            if (LayoutState().KeepLinesTogether.Value && !context.ForceFit)
                return ArrangeResult.DoesNotFit;
            // With widow control, a single kept row, or two kept rows with an empty tail, refuses
            // the block. With three or more rows and an empty tail, one more row is dropped, so 3
            // becomes 2.
            if (LayoutState().WidowControl.Value)
            {
                if (pass == 1 || pass == 2 && lastPartEmpty)
                    return ArrangeResult.DoesNotFit;
                if (pass > 2 && lastPartEmpty)
                    LastChild().Remove();
            }
            UpdateBounds(context);
            return ArrangeResult.PageFull;
        }

        UpdateBounds(context);
        if (result != ArrangeResult.PageFull)
            return result;

        // A PageFull from the rows turns into Continue unless the block actually reaches the
        // container's height. With UnboundedHeight it is always Continue.
        bool reachedBottom = !context.UnboundedHeight && GetBounds().GetBottom() >= GetContainer().GetBounds().Height;
        if (!reachedBottom)
            return ArrangeResult.Continue;

        // When the next group is the last one, is not empty, and there is no frame, layout
        // continues instead of ending the page.
        if (element.sqv() is ElementGroup following && following.sqv() == null && context.Frame == null && !following.IsEmpty(false))
            return ArrangeResult.Continue;
        return ArrangeResult.PageFull;
    }

    public static void DrawConnectorLine(Canvas canvas, Matrix2D transform, Point3[] points, Alignment4 border)
    {
        // Nothing is drawn for a Nil or None style, an empty colour, or a zero width.
        if (border.GetStyle() == DashStyle3.Nil || border.GetStyle() == DashStyle3.None || border.GetColor().IsEmpty() || border.GetWidth() == 0d)
            return;

        var pen = new BorderStyle(border.GetColor());
        pen.Width = border.GetWidth();
        switch (border.GetStyle())
        {
            case DashStyle3.Dotted:
                pen.SetFill(ArrowStyle.Dot);
                break;
            case DashStyle3.Dashed:
                pen.SetFill(ArrowStyle.Dash);
                break;
            case DashStyle3.DotDash:
            // DotDash and DashDotStroked both map to the same DashDot fill. Unlisted styles are
            // drawn solid.
            case DashStyle3.DashDotStroked:
                pen.SetFill(ArrowStyle.DashDot);
                break;
            case DashStyle3.DotDotDash:
                pen.SetFill(ArrowStyle.DashDotDot);
                break;
            default:
                pen.SetFill(ArrowStyle.Solid);
                break;
        }
        canvas.Emit(points, pen, null, transform);
    }

    public override void Paint(Canvas canvas, PaintArgs args, Matrix2D transform)
    {
        transform = transform.Clone();
        LayoutRect rect = GetBounds();
        transform.Translate(rect.Left, rect.Top);

        Alignment4 left = Borders()[0];
        Alignment4 top = Borders()[1];
        Alignment4 right = Borders()[2];
        Alignment4 bottom = Borders()[3];

        // The frame sits outside the content by each border's space plus width. Left space 4 and
        // width 1 give x1 = -5, and the line is drawn at -4.5, centred in its width.
        double x1 = -left.GetSpace() - left.GetWidth();
        double x2 = GetBounds().Width + right.GetSpace() + right.GetWidth();
        // A top border merged with a preceding ConnectorLayoutNode starts at 0, so it meets the
        // frame above.
        double y1 = topBorderMerged && GetPrevious() is ConnectorLayoutNode ? 0d : GetMargins().Top - top.GetSpace() - top.GetWidth();
        double y2 = !bottomBorderMerged || !(GetNext() is ConnectorLayoutNode)
            ? GetBounds().Height - GetMargins().GetBottom() + bottom.GetSpace() + bottom.GetWidth()
            : GetBounds().Height;

        // Shading is painted before the lines and inset by the border widths, so the lines overlay
        // its edges.
        Color2 shading = LayoutState().Shading.Value;
        if (!shading.IsEmpty())
        {
            Point3[] area =
            {
                new Point3(x1 + left.GetWidth(), y1),
                new Point3(x2 - right.GetWidth(), y1),
                new Point3(x2 - right.GetWidth(), y2 - bottom.GetWidth()),
                new Point3(x1 + left.GetWidth(), y2 - bottom.GetWidth())
            };
            canvas.Emit(area, null, (BrushInfo)new BrushInfo().WithColor(shading), transform);
        }

        DrawConnectorLine(canvas, transform, new[] { new Point3(x1 + left.GetWidth() / 2d, y1), new Point3(x1 + left.GetWidth() / 2d, y2) }, left);
        DrawConnectorLine(canvas, transform, new[] { new Point3(x1, y1 + top.GetWidth() / 2d), new Point3(x2, y1 + top.GetWidth() / 2d) }, top);
        DrawConnectorLine(canvas, transform, new[] { new Point3(x2 - right.GetWidth() / 2d, y1), new Point3(x2 - right.GetWidth() / 2d, y2) }, right);
        DrawConnectorLine(canvas, transform, new[] { new Point3(x1, y2 - bottom.GetWidth() / 2d), new Point3(x2, y2 - bottom.GetWidth() / 2d) }, bottom);
        // Children are painted last, so the content sits above the shading and borders.
        base.Paint(canvas, args, transform);
    }

    public override bool MatchesNode(ChainNode2 node)
    {
        // Both nodes must be ConnectorLayoutNode instances whose last children are ContainerNode3
        // rows ending in a FieldLayoutPass, or a cast or dereference fails.
        var other = (ConnectorLayoutNode)node;
        var ownLast = (LastChild() as ContainerNode3).GetDirectChildren().Last(LastSiblingPredicate) as FieldLayoutPass;
        var otherLast = (other.LastChild() as ContainerNode3).GetDirectChildren().Last(OtherLastSiblingPredicate) as FieldLayoutPass;
        return ReferenceEquals(ownLast.LastChild().Source(), otherLast.LastChild().Source());
    }

    public override void AttachTo(ChainNode2 node)
    {
        base.AttachTo(node);
        var other = (ConnectorLayoutNode)node;
        // After base attaching, this node's last row is joined to the other node's first child.
        LastChild().AttachTo(other.FirstChild());
    }

    public override double ContentWidth()
    {
        // Starts at the right edge plus the right indent, then widens to the largest shape width
        // among popups that WidthSelector picks.
        double width = GetBounds().GetRight() + LayoutState().RightIndent.Value;
        foreach (AnchoredPopup popup in GetDescendants(false).Where(WidthSelector))
            width = Math.Max(width, (popup.Source() as ShapeBase2).GetLayout().GetSize().Width);
        return width;
    }
}
