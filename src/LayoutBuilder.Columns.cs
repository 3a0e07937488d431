/*
 * Turns positioned glyphs and label runs of a page into layout blocks and output nodes, with y
 * growing upward (Top lies above Bottom and rectangles carry negative heights). ReflowColumns
 * splits glyphs into baseline lines and font-size runs, then assigns runs to columns by vertical
 * overlap; runs it rejects are wrapped into BoxSegments by MergeNestedBlocks and passed to
 * PlaceBoxes, which groups segments into paragraphs and adds one rotated ImageNode per paragraph
 * to OutputPage. LayoutBlock and LayoutBlockWithBounds build BlockGroup trees through
 * CollectLeafNodes, optionally one per wrapped row. AssignLines turns horizontal label runs on or
 * beside glyphs in MainArea into underline or strikeout marks plus filler glyphs, and puts unused
 * labels back into their group.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal partial class LayoutBuilder : IItemSink {
    /// <summary>
    /// Replaces every LayoutWord directly in the container with a one-word BoxSegment, recursing
    /// into ColumnSet containers so each of their children is converted in place; other items stay
    /// where they are.
    /// </summary>
    protected void MergeNestedBlocks(Container container) {
        BoxSegment segment;
        LayoutWord word;
        int index;
        Block item;

        var segments = new List<Block>();

        index = 0;

        // The index only advances when the current item stays, because RemoveAt shifts the next
        // item into the same slot.
        while (index < container.Count()) {
            item = container.GetItem(index);

            if (item is Container && (item as Container).Kind == NodeKind.ColumnSet) {
                var nested = item as Container;

                foreach (Container child in nested.Items) {
                    this.MergeNestedBlocks(child);
                }
            }
            else if (item is LayoutWord) {
                word = item as LayoutWord;
                segment = new BoxSegment(container);

                // Chained assignment: Descent becomes minus the height and that same value becomes
                // LineSpacing, e.g. Height 12 gives -12 for both.
                segment.LineSpacing = word.Descent = -word.Height;
                segment.Indent = word.Left;
                segment.TextLeft = word.Left;
                segment.TextRight = word.Right;

                segment.Items.Add(word);
                segment.UpdateBounds();

                segments.Add(segment);

                container.Items.RemoveAt(index);

                continue;
            }

            index++;
        }

        // New segments go after the untouched items, so the sort by top is what restores vertical
        // order.
        container.Items.AddRange(segments);
        segments.Clear();
        container.SortByTop(false);
    }

    /// <summary>
    /// Returns false as soon as the glyph horizontally contains, or lies strictly inside, any glyph
    /// of the word, or a partial overlap exceeds 20% of either glyph's width.
    /// </summary>
    private bool HasNoOverlap(LayoutWord word, Glyph glyph) {
        float overlap;
        bool tooLarge;

        foreach (Glyph other in word.Items) {
            if (glyph.Left < other.Right && glyph.Right > other.Left) {
                if (glyph.Left <= other.Left && glyph.Right >= other.Right ||
                    glyph.Left > other.Left && glyph.Right < other.Right) {
                    return false;
                }

                overlap = glyph.Left < other.Left ?
                    glyph.Right - other.Left : other.Right - glyph.Left;

                // E.g. glyph 0..10 against other 8..20 overlaps by 2: 2/10 is 0.2, not above the
                // limit, and 2/12 is lower, so this pair passes.
                tooLarge = (overlap / glyph.Width > 0.2f) || (overlap / other.Width > 0.2f);

                if (tooLarge) {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Rebuilds runs from the glyphs in source, keeps those that fit a single column in target, and
    /// lays out everything else as separate boxes through PlaceBoxes.
    /// </summary>
    protected virtual void ReflowColumns(Container target, Container source, int rotation) {
        int index;
        LayoutWord column;
        Container leftovers;
        LayoutWord word;

        var words = new Container();

        // Sorting makes equal baselines adjacent; lines are split on exact float equality, so
        // glyphs whose baselines differ slightly end up in separate lines.
        source.SortByBaseline();

        index = 0;

        while (index < source.Items.Count) {
            var line = new Container((BlockGroup)null, NodeKind.None);

            float baseline = (source.GetItem(index) as Glyph).Baseline;

            do {
                line.Items.Add(source.GetItem(index));
                index++;
            } while (index < source.Items.Count && (source.GetItem(index) as Glyph).Baseline == baseline);

            line.SortByLeft(true);

            Glyph previous = null;
            word = null;

            foreach (Glyph glyph in line.Items) {
                // A new run starts only at the first glyph of a line or when the font size
                // changes, never on horizontal spacing, so a line in one size becomes one run.
                bool startsWord = (word == null) || !(glyph.FontSize == previous.FontSize);

                if (startsWord) {
                    word = new LayoutWord(null);
                    words.Items.Add(word);

                    word.BaselineY = glyph.Baseline;
                }

                previous = glyph;
                word.Items.Add(previous);
            }
        }

        foreach (LayoutWord item in words.Items) {
            item.UpdateBounds();
            item.Normalize();
        }

        leftovers = new Container();
        List<Block> columns = new List<Block>();

        // Runs are processed left to right, so the leftmost run at a height seeds the column that
        // later runs join.
        words.SortByLeft(true);

        var fitting = new List<Block>();
        var overlapping = new List<Block>();

        float tolerance = 1f;

        foreach (LayoutWord candidate in words.Items) {
            bool reject = false;

            column = null;

            // Runs whose first glyph's font name contains this table string always end up in
            // leftovers, though column matching still runs for them.
            bool excludedFont = candidate.FirstGlyph().Font.GetCleanName().IndexOf(StringTable.GetString2(1268136286), StringComparison.InvariantCultureIgnoreCase) > -1;

            if (excludedFont) {
                reject = true;
            }

            foreach (LayoutWord existing in columns) {
                // Tests vertical overlap of the two runs with a tolerance of 1 unit on the
                // comparison.
                bool overlaps = (candidate.Top - tolerance > existing.LowerEdge) && (candidate.LowerEdge < existing.Top - tolerance);

                if (overlaps) {
                    // A run overlapping two or more columns cannot be assigned and is rejected.
                    if (column != null) {
                        reject = true;
                        break;
                    }

                    column = existing;
                }
            }

            if (reject) {
                candidate.Parent = null;
                leftovers.Add(candidate);
            }
            else {
                if (column == null) {
                    columns.Add(candidate);
                }
                else {
                    // Each glyph is tested only against glyphs already in the column, because
                    // fitting ones are added after the loop, so glyphs of the same run are not
                    // compared with each other.
                    foreach (Glyph glyph in candidate.Items) {
                        if (this.HasNoOverlap(column, glyph)) {
                            fitting.Add(glyph);
                        }
                        else {
                            overlapping.Add(glyph);
                        }
                    }

                    if (fitting.Count > 0) {
                        column.Items.AddRange(fitting);
                        column.UpdateBounds();
                        column.Normalize();
                    }

                    // Glyphs that collide with the column form a new run in leftovers instead of
                    // being dropped.
                    if (overlapping.Count > 0) {
                        var rest = new LayoutWord(null);

                        rest.Items.AddRange(overlapping);
                        rest.UpdateBounds();
                        rest.Normalize();

                        leftovers.Add(rest);
                    }

                    // Both lists are reused for every candidate, so they must be emptied here.
                    fitting.Clear();
                    overlapping.Clear();
                }
            }
        }

        foreach (LayoutWord accepted in columns) {
            accepted.SortByLeft(true);
        }

        // Only column runs go into target; leftovers are turned into their own image nodes below.
        target.Items.AddRange(columns);

        {
            bool hasLeftovers = leftovers.Count() > 0;

            if (hasLeftovers) {
                foreach (LayoutWord item in leftovers.Items) {
                    item.SortByLeft(true);
                }

                this.MergeNestedBlocks(leftovers);
                // With float.MinValue as the gap limit any finite vertical distance exceeds it, so
                // each leftover segment becomes its own paragraph.
                this.PlaceBoxes(leftovers, rotation, float.MinValue);
            }
        }
    }

    /// <summary>
    /// Gives the new group the area's bounds and fills it with leaf nodes from the whole area at
    /// level 1.
    /// </summary>
    protected BlockGroup LayoutBlock(Container area, int rotation, float minGap, float maxGap) {
        BlockGroup result = new BlockGroup();

        area.UpdateBounds();
        result.SetBounds(area.GetBounds());

        this.CollectLeafNodes(result, 1, rotation, area, EdgeKind.None, minGap, maxGap);

        return result;
    }

    /// <summary>
    /// The result takes the area's bounds before TryWrapRows runs; after a successful wrap every
    /// item of area is treated as a row Container and gets its own child group, otherwise one child
    /// group covers the whole area.
    /// </summary>
    protected BlockGroup LayoutBlockWithBounds(Container area, int rotation, float rowGap, float minGap, float maxGap) {
        BlockGroup result = new BlockGroup();

        area.UpdateBounds();
        result.SetBounds(area.GetBounds());

        BlockGroup part, whole;

        bool wrapped = this.TryWrapRows(area, rowGap, true);

        if (wrapped) {
            foreach (Container row in area.Items) {
                part = new BlockGroup();

                result.Add(part);

                this.CollectLeafNodes(part, 1, rotation, row, EdgeKind.None, minGap, maxGap);
            }
        }
        else {
            whole = new BlockGroup();

            result.Add(whole);

            this.CollectLeafNodes(whole, 1, rotation, area, EdgeKind.None, minGap, maxGap);
        }

        return result;
    }

    /// <summary>
    /// Empty by default; subclasses can override it.
    /// </summary>
    protected virtual void OnBeforeLayout(LabelBlock block) {
    }

    /// <summary>
    /// Chains consecutive BoxSegments into paragraphs while the vertical gap stays within maxGap,
    /// then emits one ImageNode per paragraph with bounds mapped for the rotation.
    /// </summary>
    protected void PlaceBoxes(Container area, int rotation, float maxGap) {
        ImageNode node;
        ContentStream2 content;
        BoxSegment previous;
        Container paragraph;
        BoxSegment segment;
        Shape2 shape;

        BlockGroup paragraphs = new BlockGroup();

        previous = null;
        paragraph = null;

        foreach (Block item in area.Items) {
            bool isGroup = item is Container && ((item as Container).Kind == NodeKind.ColumnSet);

            if (isGroup) {
                var nested = item as Container;

                foreach (Container child in nested.Items) {
                    this.PlaceBoxes(child, rotation, maxGap);
                }

                // A ColumnSet or any non-segment item breaks the chain, so the next segment starts
                // a new paragraph.
                previous = null;
            }
            else if (item is BoxSegment) {
                segment = item as BoxSegment;

                // The gap is previous.Bottom minus segment.Top: e.g. 500 minus 495 is 5, which
                // stays in the same paragraph when maxGap is 8.
                bool startsParagraph = (previous == null || previous.Bottom - segment.Top > maxGap);

                if (startsParagraph) {
                    paragraph = new Container((BlockGroup)area, NodeKind.Paragraph);
                    paragraphs.Add(paragraph);
                }

                paragraph.Items.Add(segment);
                previous = segment;
            }
            else {
                previous = null;
            }
        }

        foreach (Container current in paragraphs.Items) {
            current.UpdateBounds();

            // The shape starts at a default point and size; the real position is set on the node
            // in the switch below.
            shape = new Shape2(Document, new DocumentContext(default(Point3), default(Size2)));
            shape.GetOutline().GetOwner().hje();

            node = new ImageNode(shape);
            OutputPage.Add(node);

            node.Order = current.Order;
            node.Rotation = rotation;

            content = shape.GetGeometry();
            content.abib(global::LabelSide.Top);
            content.abib(new Padding(new double?(0d)));
            // LayoutBlocks fills the shape's content from the paragraph's segments after the top
            // side and zero padding are set.
            this.LayoutBlocks(content.alkf(), current, false);

            // 90 and 270 swap width and height and measure from the page's right or top edge; any
            // other value is laid out horizontally, e.g. Left 10, Top 700, Width 200, Height 12
            // gives (10, 700, 200, -12).
            switch (rotation) {
            case 90:
                content.abib(TextRenderMode.Vertical);
                node.SetBounds(new RectangleF(PageSize.Width - current.Top, current.Right, current.Height, -current.Width));
                break;
            case 270:
                content.abib(TextRenderMode.Rotated);
                node.SetBounds(new RectangleF(current.Bottom, PageSize.Height - current.Left, current.Height, -current.Width));
                break;
            default:
                content.abib(TextRenderMode.Horizontal);
                node.SetBounds(new RectangleF(current.Left, current.Top, current.Width, -current.Height));
                break;
            }
        }
    }

    /// <summary>
    /// Covers start to start plus remaining with copies of template, each one width wide, and
    /// widens the last copy to absorb any remainder shorter than width.
    /// </summary>
    private void AppendSegment(List<Block> segments, Glyph template, float start, float width, float remaining,
        FontHint hint, bool strikeout, Color color) {
        // Trace with start 100, width 4, remaining 10: the first copy spans 100..104 with 6 left;
        // since 2 is then below 4, the second is widened to 6 and spans 104..110.
        while (remaining > 0f) {
            Glyph filler = new Glyph(template);
            segments.Add(filler);

            filler.Hint = hint;
            filler.Strikeout = strikeout;
            filler.TextColor = color;
            remaining -= width;

            if (remaining < width) {
                width += remaining;
                remaining = 0f;
            }

            filler.Left = start;
            filler.Right = filler.Left + width;
            start += width;
        }
    }

    /// <summary>
    /// Consumes horizontal label runs that act as underlines or strikeouts of glyphs in MainArea:
    /// it marks the glyphs, adds filler glyphs over gaps and tails, and returns to the group only
    /// the labels it did not use; with textOnly set, labels crossing no glyph are not tried against
    /// neighbours.
    /// </summary>
    protected void AssignLines(BlockGroup group, bool textOnly) {
        BlockGroup lines = new BlockGroup();

        // The foreach casts every item of the group to LabelRun.
        foreach (LabelRun label in group.Items) {
            if (label.IsHorizontal()) {
                lines.Items.Add(label);
            }
        }

        if (lines.Count() == 0) {
            return;
        }

        // Horizontal labels are taken out first, so later IntersectsAny checks see only the
        // remaining labels.
        group.RemoveItems(lines.Items);

        lines.SortByTop(false);

        var segments = new List<Block>();
        var handled = new List<Block>();

        foreach (LabelRun label in lines.Items) {
            segments.Clear();

            BlockGroup covered = new BlockGroup();

            Glyph leftGlyph = null;
            Glyph rightGlyph = null;

            foreach (Glyph glyph in MainArea.Items) {
                // Keeps glyphs whose vertical span contains the label's height; among them, those
                // crossing the label horizontally are covered, and the nearest glyph ending or
                // starting within 5 units on either side becomes a neighbour.
                if (glyph.Top >= label.Top && glyph.Bottom < label.Top) {
                    if (glyph.Left < label.Right && glyph.Right > label.Left) {
                        covered.Items.Add(glyph);
                    }
                    else if (glyph.Right < label.Left && label.Left - glyph.Right < 5f &&
                        (leftGlyph == null || glyph.Right > leftGlyph.Right)) {
                        leftGlyph = glyph;
                    }
                    else if (glyph.Left > label.Right && glyph.Left - label.Right < 5f &&
                        (rightGlyph == null || glyph.Left < rightGlyph.Left)) {
                        rightGlyph = glyph;
                    }
                }
            }

            bool matched = false;

            if (covered.Items.Count != 0) {
                // A label crossing any remaining item of the group is left as a plain label.
                if (label.IntersectsAny(group.Items, 0f)) {
                    continue;
                }

                covered.UpdateBounds();

                // The label is skipped unless CollectIn over its width and the covered glyphs'
                // height returns exactly the covered count.
                if (MainArea.CollectIn(null, new RectangleF(label.Left, covered.Top, label.Width, -covered.Height), false, true) != covered.Items.Count) {
                    continue;
                }

                matched = true;

                covered.SortByLeft(true);

                for (int i = 0; i < covered.Items.Count; i++) {
                    Glyph glyph = covered.Items[i] as Glyph;

                    // A label at or below the baseline underlines the glyph, a glyph that already
                    // has a hint becomes double underlined, and a label above the baseline strikes
                    // it out.
                    if (label.Top <= glyph.Baseline) {
                        if (glyph.Hint != FontHint.None) {
                            glyph.Hint = FontHint.DoubleUnderline;
                        }
                        else {
                            glyph.Hint = FontHint.Single;
                        }
                    }
                    else {
                        glyph.Strikeout = true;
                    }

                    if (i < covered.Items.Count - 1) {
                        Glyph next = covered.Items[i + 1] as Glyph;
                        float gap = next.Left - glyph.Right;
                        float spaceWidth = glyph.Font.ScaleWidth(glyph.FontSize);

                        // Gaps between neighbouring covered glyphs get fillers with the glyph's
                        // marks when they are at least 0.8 of a space wide, or when a space flag
                        // is set on either side and the next glyph is not a filler.
                        bool fillGap = gap >= spaceWidth * 0.8f || (next.HasLeadingSpace || glyph.HasTrailingSpace) &&
                                       !next.IsFiller();

                        if (fillGap) {
                            this.AppendSegment(segments, glyph, glyph.Right, spaceWidth, gap, glyph.Hint, glyph.Strikeout, label.Color);
                        }
                    }
                }

                // Deliberately crossed: the rightmost covered glyph becomes leftGlyph, so the tail
                // after it is filled, and the leftmost becomes rightGlyph, so the part before it
                // is filled.
                rightGlyph = covered.Items[0] as Glyph;

                leftGlyph = covered.Items[covered.Items.Count - 1] as Glyph;

                handled.Add(label);
            }
            else {
                if (textOnly) {
                    continue;
                }
            }

            if (leftGlyph != null) {
                float start = Math.Max(label.Left, leftGlyph.Right);
                float length = label.Right - start;
                float width = leftGlyph.Font.ScaleWidth(leftGlyph.FontSize) * 0.8f;
                FontHint hint = FontHint.None;
                bool strikeout = false;

                double ascent = leftGlyph.Top - leftGlyph.Baseline;

                // Underline when the label lies below a quarter of the ascent over the baseline:
                // baseline 100 and top 110 give a limit of 102.5, so a label at 101 underlines and
                // one at 105 strikes out.
                if (label.Top < leftGlyph.Baseline + ascent / 4d) {
                    hint = FontHint.Single;
                }
                else {
                    strikeout = true;
                }

                if (matched) {
                    if (length >= width) {
                        this.AppendSegment(segments, leftGlyph, start, width, length, hint, strikeout, label.Color);
                    }
                }
                else {
                    // Without covered glyphs a label is used only as an underline that has room
                    // for one filler and an empty region beside the neighbour.
                    if (label.IntersectsAny(group.Items, 0f)) {
                        continue;
                    }

                    RectangleF region = new RectangleF(start, leftGlyph.Top, length, -leftGlyph.Height);

                    bool fits = hint == FontHint.Single && length >= width &&
                                ((BlockGroup)MainArea).CollectIn(null, region, true) == 0;

                    if (fits) {
                        this.AppendSegment(segments, leftGlyph, start, width, length, hint, false, label.Color);
                        handled.Add(label);
                        // Clearing rightGlyph stops the same label from also being extended toward
                        // a right neighbour.
                        rightGlyph = null;
                    }
                    else {
                        // This continue also skips the right-neighbour check and adding any
                        // segments for this label.
                        continue;
                    }
                }
            }

            if (rightGlyph != null) {
                float start = label.Left;
                // The span runs from the label's left edge to whichever comes first, the label's
                // end or the glyph's start.
                float length = Math.Min(label.Right, rightGlyph.Left) - start;
                float width = rightGlyph.Font.ScaleWidth(rightGlyph.FontSize) * 0.8f;
                FontHint hint = FontHint.None;
                bool strikeout = false;

                // Here the test is simply whether the label lies at or below the glyph's baseline,
                // with no ascent margin.
                if (label.Top <= rightGlyph.Baseline) {
                    hint = FontHint.Single;
                }
                else {
                    strikeout = true;
                }

                if (matched) {
                    if (length >= width) {
                        this.AppendSegment(segments, rightGlyph, start, width, length, hint, strikeout, label.Color);
                    }
                }
                else {
                    if (label.IntersectsAny(group.Items, 0f)) {
                        continue;
                    }

                    RectangleF region = new RectangleF(start, rightGlyph.Top, length, -rightGlyph.Height);

                    bool fits = hint == FontHint.Single && length >= width &&
                                ((BlockGroup)MainArea).CollectIn(null, region, true) == 0;

                    if (fits) {
                        this.AppendSegment(segments, rightGlyph, start, width, length, hint, false, label.Color);
                        handled.Add(label);
                    }
                    else {
                        continue;
                    }
                }
            }

            // Fillers join MainArea only when this label's processing reaches the end of the loop
            // body.
            MainArea.Items.AddRange(segments);
        }

        // Labels not marked as handled are put back into the group.
        lines.RemoveItems(handled);
        group.AddAll(lines);
    }

    /// <summary>
    /// Orders edge segments by ascending Start.
    /// </summary>
    private static int CompareByStart(EdgeSegment first, EdgeSegment second) {
        int result = first.Start.CompareTo(second.Start);
        return result;
    }

    /// <summary>
    /// The negated comparison orders edge segments by descending End.
    /// </summary>
    private static int CompareByEndDescending(EdgeSegment first, EdgeSegment second) {
        int result = -first.End.CompareTo(second.End);
        return result;
    }
}
