/*
 * Turns character and path callbacks into layout items, then reshapes the stored images and tiles.
 * Through the IItemSink methods, Accept places each visible character as a Glyph in MainArea,
 * ColumnGroup or BottomArea according to its baseline direction, or for other directions into a
 * per-line BoundsSummary in BottomContainer. AcceptFormat builds CurrentPath from path operators
 * and hands it to the flatten, fill and clip helpers. The protected passes work on Blocks
 * (LabelRun images) and MiddleContainer (BitmapTile tiles): they cut images hidden by later ones,
 * pick a page background, turn dense runs of images into tiles, merge aligned tiles, register
 * covered regions, and tag glyphs, tiles and images with the Cells that contain them. They share
 * the page geometry (PageSize, PageBounds, Rotation), the NextId order counter and the area
 * containers.
 */
using System;
using System.Runtime.InteropServices;

internal partial class LayoutBuilder : IItemSink
{
    // split earlier images around the areas covered by later images
    protected void SplitOverlappingBlocks()
    {
        // Walks Blocks in list order, treating each unmasked valid image as lying above everything
        // before it. An earlier image is cut only when the overlap spans it fully. If the current
        // image covers its whole width, it loses the current image's vertical band. If it covers
        // its whole height, it loses the horizontal band. Partial corner overlaps are left as they
        // are.
        LayoutBuilder.LabelRun current, previous;
        int other;

        // index is advanced by hand because the splitting below changes the list length at
        // positions before it.
        for (int index = 0; index < this.Blocks.Count();)
        {
            // get next image
            current = this.Blocks.GetItem(index) as LayoutBuilder.LabelRun;
            // Masked or invalid images neither hide other images nor get cut here.
            if (current.IsMasked || (!current.IsValid()))
            {
                index++;
                continue;
            }

            // add clip area background
            this.MainArea.AddRegion(0, current.Order, current.GetBounds(), false);
            // The same area is registered again in the two rotated frames that Accept uses for
            // text at 90 and 270 degrees. For ColumnGroup, x becomes y and y becomes
            // PageSize.Width minus x. For BottomArea, x becomes PageSize.Height minus y and y
            // becomes x. These match the Left and Baseline formulas in Accept.
            this.ColumnGroup.AddRegion(0, current.Order, new System.Drawing.RectangleF(current.Bottom, this.PageSize.Width - current.Left, current.Top - current.Bottom, current.Left - current.Right), false);
            this.BottomArea.AddRegion(0, current.Order, new System.Drawing.RectangleF(this.PageSize.Height - current.Top, current.Right, current.Top - current.Bottom, current.Left - current.Right), false);

            // for each previous intersecting image, reduce it within masked areas of current image
            for (other = 0; other < index;)
            {
                // Only images earlier in the list than current are compared, so an image is only
                // ever cut by images that come after it.
                previous = this.Blocks.GetItem(other) as LayoutBuilder.LabelRun;
                if (previous.IsValid() && previous.Intersects(current.GetBounds(), 0f))
                {
                    // Example: previous spans x 0..100, y 0..100 and current spans x -10..110, y
                    // 40..60. Current covers the full width of previous, so previous is replaced
                    // by a lower piece at y 0..40 and an upper piece at y 60..100.
                    if ((current.Left <= previous.Left) && (current.Right >= previous.Right))
                    {
                        // horizontal masking
                        int added = 0;                          // number of image parts added
                        this.Blocks.RemoveAt(other);            // remove the partially hidden image to be replaced by up to two smaller images

                        // A piece is kept only when it is more than 1 unit thick, so thin slivers
                        // are dropped. Rectangles are given as their top edge with a negative
                        // height reaching down: here Y is current.Bottom and the height is
                        // previous.Bottom minus current.Bottom.
                        if ((current.Bottom - previous.Bottom) > 1)
                        {
                            LayoutBuilder.LabelRun lower = new LayoutBuilder.LabelRun(previous);
                            lower.SetBounds(new System.Drawing.RectangleF(previous.Left, current.Bottom, previous.Width, (previous.Bottom - current.Bottom)));
                            lower.UpdateBounds();
                            // Both pieces are inserted at the slot of the removed image, so the
                            // upper piece ends up before the lower one, and both stay ahead of
                            // current.
                            this.Blocks.Insert(lower, other);
                            added++;
                        }
                        if ((previous.Top - current.Top) > 1)
                        {
                            LayoutBuilder.LabelRun upper = new LayoutBuilder.LabelRun(previous);
                            upper.SetBounds(new System.Drawing.RectangleF(previous.Left, previous.Top, previous.Width, (current.Top - previous.Top)));
                            upper.UpdateBounds();
                            this.Blocks.Insert(upper, other);
                            added++;
                        }
                        // The inserted pieces are skipped, not checked again against current. The
                        // list changed length by added minus one at a position before index, so
                        // shifting index by that amount keeps it on current. With no piece added,
                        // index drops by one and other stays, so the item that moved into other's
                        // slot is checked next.
                        other += added;
                        index += (added - 1);
                        continue;
                    }
                    // Here current spans the full height of previous, so previous keeps only its
                    // parts left and right of current. Each part has the full height of previous,
                    // which -previous.Height expresses in the top-edge form, and the same 1-unit
                    // threshold applies.
                    if ((current.Bottom <= previous.Bottom) && (current.Top >= previous.Top))
                    {
                        // vertical masking
                        int added = 0;                          // number of image parts added
                        this.Blocks.RemoveAt(other);            // remove the partially hidden image to be replaced by up to two narrower images

                        if ((current.Left - previous.Left) > 1)
                        {
                            LayoutBuilder.LabelRun left = new LayoutBuilder.LabelRun(previous);
                            left.SetBounds(new System.Drawing.RectangleF(previous.Left, previous.Top, (current.Left - previous.Left), -previous.Height));
                            left.UpdateBounds();
                            this.Blocks.Insert(left, other);
                            added++;
                        }
                        if ((previous.Right - current.Right) > 1)
                        {
                            LayoutBuilder.LabelRun right = new LayoutBuilder.LabelRun(previous);
                            right.SetBounds(new System.Drawing.RectangleF(current.Right, previous.Top, (previous.Right - current.Right), -previous.Height));
                            right.UpdateBounds();
                            this.Blocks.Insert(right, other);
                            added++;
                        }

                        other += added;
                        index += (added - 1);
                        continue;
                    }
                }
                // Reached when there was no intersection or only a partial one; that image stays
                // unchanged.
                other++;
            }
            index++;
        }
    }

    // register axis-aligned tiles and opaque images as covered areas
    protected void PaintBlocks(bool skipPageSized)
    {
        LayoutBuilder.BitmapTile tile;
        LayoutBuilder.LabelRun run;

        for (int index = 0; index < this.MiddleContainer.Count(); index++)
        {
            tile = this.MiddleContainer.GetItem(index) as LayoutBuilder.BitmapTile;

            // only tiles that are upright or turned by a multiple of 90 degrees
            bool axisAligned = ((System.Math.Abs(tile.Angle - 270) <= 3)
                         || (System.Math.Abs(tile.Angle - 180) <= 3)
                         || (System.Math.Abs(tile.Angle - 90) <= 3)
                         || (System.Math.Abs(tile.Angle - 360) <= 3)
                         || !(System.Math.Abs(tile.Angle) > 3));
            // Tiles within 3 degrees of 0, 90, 180, 270 or 360 count as axis-aligned. A tile
            // turned by 45 degrees, for example, is not registered.
            if (!axisAligned)
            {
                continue;
            }

            // skip tiles that cover most of the page
            if (skipPageSized)
            {
                // Coverage is measured after clipping the tile to the page. On a 600 by 800 page,
                // a tile clipped to 600 by 600 covers 360000 of 480000, a ratio of exactly 0.75,
                // so it is skipped.
                float height = System.Math.Min(PageSize.Height, tile.Top) - System.Math.Max((float)0, tile.Bottom),
                      width = System.Math.Min(PageSize.Width, tile.Right) - System.Math.Max((float)0, tile.Left);
                if (((width * height) / (PageSize.Width * PageSize.Height)) >= 0.75f)
                {
                    continue;
                }
            }

            this.MainArea.AddRegion(0, tile.Order, tile.GetBounds(), false);
        }

        // register opaque images
        for (int index = 0; (index < this.Blocks.Count()); index++)
        {
            run = this.Blocks.GetItem(index) as LayoutBuilder.LabelRun;
            // Only images whose fill color has alpha 255 are registered as covering what lies
            // below them.
            bool opaque = ((run.IsValid()) && (!run.IsMasked) && (run.FillColor.A == 255));
            if (opaque)
            {
                this.MainArea.AddRegion(0, run.Order, run.GetBounds(), false);
            }
        }
    }

    // determine page color as the color of the last image that approximately fills the page
    protected void ApplyPageBackground()
    {
        // The last qualifying image in list order wins, so a later full-page image replaces an
        // earlier one.
        LayoutBuilder.LabelRun background = null;
        float height, width;

        // find the last image that approximately fills the page
        foreach (LayoutBuilder.LabelRun run in this.Blocks.Items)
        {
            if ((run.IsMasked) || (!run.IsValid()))
            {
                continue;
            }

            height = System.Math.Min(PageSize.Height, run.Top) - System.Math.Max(0f, run.Bottom);
            width = System.Math.Min(PageSize.Width, run.Right) - System.Math.Max(0f, run.Left);
            // Size is measured after clipping to the page, with 2 units of slack on each
            // dimension. On a 612 by 792 page, an image clipped to 610 by 790 still counts.
            if ((width >= (PageSize.Width - 2)) && (height >= (PageSize.Height - 2)))
            {
                background = run;
            }
        }

        // Without such an image, Blocks and BackgroundColor are left unchanged.
        if (background == null)
        {
            return;
        }

        // remove all images up to the background image
        int count = 0;
        // Removes the leading items up to the first one whose Order is greater than the
        // background's, which includes the background image itself. Items after that point stay
        // even if their Order is lower.
        while ((count < Blocks.Count()) && !(Blocks.GetItem(count).Order > background.Order))
        {
            count++;
        }
        this.Blocks.Items.RemoveRange(0, count);

        // keep white as the default page color
        if (ColorsMatch(background.FillColor, System.Drawing.Color.White))
        {
            // The images are already removed at this point even when the color is white;
            // BackgroundColor then keeps its current value.
            return;
        }
        this.BackgroundColor = background.FillColor;
    }

    // collect groups of images of consecutive order into bitmap tiles
    protected LayoutBuilder.BlockGroup ExtractRegionGroups(LayoutBuilder.BlockGroup source)
    {
        // Scans source in list order, taking runs of items whose Order goes up by exactly one per
        // item. Each run is grouped by CombineBounds, and dense enough groups are rendered into
        // tiles. Images that became part of a tile are removed from source, and the tiles are
        // returned.
        int index = 0;
        LayoutBuilder.BlockGroup result = new LayoutBuilder.BlockGroup();
        LayoutBuilder.BlockGroup candidates = new LayoutBuilder.BlockGroup();
        LayoutBuilder.BlockGroup assigned = new LayoutBuilder.BlockGroup();

        while (index < source.Count())
        {
            // collect images of consecutive order
            uint order = source.GetItem(index).Order;
            // Orders 5, 6, 7 form one run. With 5, 6, 9 the run ends before 9, which then starts
            // the next run.
            while ((index < source.Count()) && (source.GetItem(index).Order == order))
            {
                // stop at a large image that is mostly empty
                if ((source.GetItem(index).Width > 150f) || (source.GetItem(index).Height > 150f))
                {
                    // The density threshold is area / 400 * 5, one filled pixel per 80 square
                    // units, so a 200 by 200 block needs 500 filled pixels. A sparser block wider
                    // or taller than 150 units ends the run, is skipped, and stays in source.
                    LayoutBuilder.LabelRun large = source.GetItem(index) as LayoutBuilder.LabelRun;
                    if (large.CountFilledPixels() < (int)(large.Area / 400f * 5f))
                    {
                        // The sparse block ends the run and is not added; index steps past it.
                        index++;
                        break;
                    }
                }

                candidates.Add(source.GetItem(index));
                order++;
                index++;
            }

            // Candidates are combined with a 2-unit tolerance, and each resulting group is judged
            // on its own.
            LayoutBuilder.BlockGroup groups = this.CombineBounds(candidates, 2f);
            foreach (LayoutBuilder.BlockGroup group in groups.Items)
            {
                // skip small groups, as they are noise possibly
                if ((group.Width < 5f) || (group.Height < 5f))
                {
                    continue;
                }

                int filled = 0;
                foreach (LayoutBuilder.LabelRun run in group.Items)
                {
                    filled += run.CountFilledPixels();
                }
                // Groups with fewer than 50 filled pixels are dropped whatever their size.
                if (filled < 50)
                {
                    continue;
                }
                // The same density applies to the whole group. A 40 by 40 group needs only 20
                // filled pixels by this rule, so the 50-pixel floor above decides for small
                // groups.
                if (filled >= (int)(group.Area / 400f * 5f))
                {
                    LayoutBuilder.BitmapTile tile = this.RenderToBitmap(group);
                    // When RenderToBitmap returns null, the group's images stay in source.
                    if (tile != null)
                    {
                        result.Add(tile);
                        assigned.Items.AddRange(group.Items);
                    }
                }
            }
            // Emptied after each run, so every run is grouped on its own.
            candidates.Clear();
        }

        source.RemoveItems(assigned.Items);   // remove assigned images from the source list
        return result;
    }

    // merge stacked or adjoining tiles of equal size into single tiles
    protected void MergeAdjacentRuns(LayoutBuilder.BlockGroup source)
    {
        // Alternates a column pass and a row pass over source. edges collects newly rendered tiles
        // and merged the tiles they replace; both are applied to source and cleared after each
        // pass. Only the row pass sets changed, so another round runs only while the row pass
        // merges something.
        LayoutBuilder.BlockGroup edges = new LayoutBuilder.BlockGroup();
        LayoutBuilder.BlockGroup merged = new LayoutBuilder.BlockGroup();
        bool changed;

        do
        {
            // columns: tiles with equal left edge and width
            source.SortByLeft(true);

            int index = 0;
            while (index < source.Count())
            {
                // A range holds consecutive tiles, in the order SortByLeft gives, whose Left is
                // within 1.5 units of the first tile's Left.
                int start = index;
                do
                {
                    // A rotated tile ends the column it falls in and is not merged: it stands alone
                    // in a range of its own.
                    if ((source.GetItem(index) as LayoutBuilder.BitmapTile).Angle != 0)
                    {
                        if (index == start)
                        {
                            index++;
                        }
                        break;
                    }
                    index++;
                } while ((index < source.Count()) && (source.GetItem(index).Left - source.GetItem(start).Left < 1.5f));

                // index has already moved past the range, so continuing cannot repeat it.
                if ((index - start) < 2)
                {
                    continue;
                }

                LayoutBuilder.BlockGroup column = new LayoutBuilder.BlockGroup();
                column.AddRange(source, start, (index - start));
                column.SortByWidth();

                // Within the column sorted by width, tiles whose width differs from the first of a
                // group by less than 1 unit form that group. The first tile always matches itself,
                // so next always advances and a single-tile group is simply passed over.
                int next = 0;
                while (next < column.Count())
                {
                    int first = next;
                    while ((next < column.Count()) && (column.GetItem(next).Width - column.GetItem(first).Width < 1f))
                    {
                        next++;
                    }

                    if ((next - first) < 2)
                    {
                        continue;
                    }

                    LayoutBuilder.BlockGroup stack = new LayoutBuilder.BlockGroup();
                    stack.AddRange(column, first, (next - first));
                    stack.SortByTop(true);
                    LayoutBuilder.BlockGroup run = new LayoutBuilder.BlockGroup();

                    while (stack.Count() > 0)
                    {
                        run.Add(stack.GetItem(0));
                        float top = stack.GetItem(0).Top;
                        // Chains tiles vertically. A tile joins when its Bottom is within 1.5
                        // units of the Top of the last tile added, and the chain's Top then moves
                        // to that tile's Top. Example: tiles spanning y 0..50 and 50.5..100 chain,
                        // since 50.5 lies within 50 ± 1.5.
                        for (int item = 1; (item < stack.Count()) && (stack.GetItem(item).Bottom < top + 1.5f); item++)
                        {
                            if (stack.GetItem(item).Bottom > top - 1.5f)
                            {
                                run.Add(stack.GetItem(item));
                                top = stack.GetItem(item).Top;
                            }
                        }

                        // A chain of one tile is left unchanged.
                        if (run.Count() > 1)
                        {
                            // replace the stacked tiles by one tile
                            run.UpdateBounds();
                            // If RenderScaled returns null, the chained tiles stay in source.
                            LayoutBuilder.BitmapTile tile = this.RenderScaled(run);
                            if (tile != null)
                            {
                                edges.Add(tile);
                                merged.AddAll(run);
                            }
                        }

                        // The whole chain, including its first tile, leaves the stack, so the
                        // stack shrinks on every iteration.
                        stack.RemoveItems(run.Items);
                        run.Clear();
                    }
                }
            }

            // replace merged tiles
            source.RemoveItems(merged.Items);
            // New tiles are added after the old ones are removed, so the row pass also sees tiles
            // built by the column pass and may merge them further.
            source.AddAll(edges);
            merged.Clear();
            edges.Clear();

            // Reset after the column pass, so only row merges decide whether another round runs.
            changed = false;

            // rows: tiles with equal bottom edge and height
            source.SortByTop(true);

            // The row pass mirrors the column pass with the axes swapped. Ranges use Bottom within
            // 1.5 units and groups use Height within 1 unit. A tile chains when its Left is within
            // 1.5 units of the Right of the last tile added.
            index = 0;
            while (index < source.Count())
            {
                int start = index;
                do
                {
                    if ((source.GetItem(index) as LayoutBuilder.BitmapTile).Angle != 0)
                    {
                        if (index == start)
                        {
                            index++;
                        }
                        break;
                    }
                    index++;
                } while ((index < source.Count()) && (source.GetItem(index).Bottom - source.GetItem(start).Bottom < 1.5f));

                if ((index - start) < 2)
                {
                    continue;
                }

                LayoutBuilder.BlockGroup row = new LayoutBuilder.BlockGroup();
                row.AddRange(source, start, (index - start));
                row.SortByHeight();

                int next = 0;
                while (next < row.Count())
                {
                    int first = next;
                    while ((next < row.Count()) && (row.GetItem(next).Height - row.GetItem(first).Height < 1f))
                    {
                        next++;
                    }

                    if ((next - first) < 2)
                    {
                        continue;
                    }

                    LayoutBuilder.BlockGroup stack = new LayoutBuilder.BlockGroup();
                    stack.AddRange(row, first, (next - first));
                    stack.SortByLeft(true);
                    LayoutBuilder.BlockGroup run = new LayoutBuilder.BlockGroup();

                    while (stack.Count() > 0)
                    {
                        run.Add(stack.GetItem(0));
                        float right = stack.GetItem(0).Right;
                        // Example: tiles of equal height at x 0..30 and 30.8..60 chain, since 30.8
                        // lies within 30 ± 1.5.
                        for (int item = 1; (item < stack.Count()) && (stack.GetItem(item).Left < right + 1.5f); item++)
                        {
                            if (stack.GetItem(item).Left > right - 1.5f)
                            {
                                run.Add(stack.GetItem(item));
                                right = stack.GetItem(item).Right;
                            }
                        }

                        if (run.Count() > 1)
                        {
                            // replace the adjoining tiles by one tile
                            run.UpdateBounds();
                            LayoutBuilder.BitmapTile tile = this.RenderScaled(run);
                            if (tile != null)
                            {
                                edges.Add(tile);
                                merged.AddAll(run);
                                // A successful row merge schedules another round, since the new
                                // tiles may now line up in columns.
                                changed = true;
                            }
                        }

                        stack.RemoveItems(run.Items);
                        run.Clear();
                    }
                }
            }

            // replace merged tiles
            source.RemoveItems(merged.Items);
            source.AddAll(edges);
            merged.Clear();
            edges.Clear();
        } while (changed);
    }

    // assign the page cells to the shapes lying within them
    protected void AssignImageSources()
    {
        // Without Cells, no glyph, tile or image is tagged.
        if (Cells == null)
            return;

        // For every cell, MainArea, MiddleContainer and Blocks are searched in turn with the
        // cell's bounds, and the cell is stored on each glyph, tile and image found. An item found
        // in several cells keeps the last of them.
        for (int cell = 0; cell < Cells.Length; cell++)
        {
            // found is reused for the three searches and cleared before each later one.
            System.Collections.Generic.List<LayoutBuilder.Block> found = new System.Collections.Generic.List<LayoutBuilder.Block>();

            // flag text
            bool hasText = MainArea.CollectIn(found, Cells[cell].bounds, true) > 0;
            if (hasText)
            {
                // MainArea also holds regions that are not glyphs, so only Glyph items are tagged.
                foreach (LayoutBuilder.Block block in found)
                {
                    if (block is LayoutBuilder.Glyph)
                    {
                        (block as LayoutBuilder.Glyph).Cell = Cells[cell];
                    }
                }
            }

            // flag tiles
            found.Clear();
            // Tiles and images are tagged only when Options.IncludeGraphics() is true.
            bool hasTiles = (Options.IncludeGraphics()) && (MiddleContainer.CollectIn(found, Cells[cell].bounds, true, true, 0.95f, 0.95f) > 0);
            if (hasTiles)
            {
                foreach (LayoutBuilder.BitmapTile tile in found)
                {
                    tile.Cell = Cells[cell];
                }
            }

            // flag images
            found.Clear();
            bool hasImages = (Options.IncludeGraphics()) && (Blocks.CollectIn(found, Cells[cell].bounds, true, true, 0.95f, 0.95f) > 0);
            if (hasImages)
            {
                foreach (LayoutBuilder.LabelRun run in found)
                {
                    run.Cell = Cells[cell];
                }
            }
        }
    }

    /// <summary>
    /// Turns one character callback into a Glyph, and for clipping render modes also adds its
    /// outline to TextPath. Characters with no font or an empty path are dropped, and so are
    /// characters whose box yields nothing when intersected with the current path.
    /// </summary>
    void IItemSink.Accept(ColorSpace character)
    {
        // ignore empty objects
        ExportTarget state = character.GetState();
        if ((state.Font == null) || (state.Path.PointCount == 0))
        {
            return;
        }

        // store fill and stroke colors
        System.Drawing.Color fillColor = state.GetFillColor();
        System.Drawing.Color strokeColor = state.GetStrokeColor();

        // invisible text is kept transparent or skipped
        if (3 == state.RenderMode)
        {
            // Render mode 3 is invisible text. It is dropped unless Options.IncludeInvisibleText()
            // is true; otherwise it still becomes a glyph, with a transparent fill.
            if (!this.Options.IncludeInvisibleText())
            {
                return;
            }
            fillColor = System.Drawing.Color.Transparent;
        }

        AffineMatrix matrix = character.GetMatrix();

        // baseline end points
        VectorPair baseline = character.GetBaseline();
        HomogeneousVector start = baseline.First();
        HomogeneousVector end = baseline.Second();

        // font metrics
        float ascent = (float)state.Font.GetProgram().Ascent();
        // Descent is made negative whatever sign the font program reports, so with a positive
        // FontSize, Bottom lies below the baseline.
        float descent = -(float)System.Math.Abs(state.Font.GetProgram().Descent());
        float leading = (float)state.Font.GetProgram().LineSpacing();

        // clipping render modes: add glyph outline to the text clipping path
        if (state.RenderMode > 3)
        {
            int codePoint = character.GetCodePoint();
            // glyph width in 1000 units per em, converted to 1 unit == 1 font size
            float glyphWidth = state.Font.GetProgram().GetCharacterWidth(codePoint) / 1000f;
            float advance = character.GetAdvance();
            // default value is taken from font
            if (advance == 0f)
            {
                // Example: a glyph width of 500 font units gives 0.5. A character reporting no
                // advance then uses 0.5, or the font's default width over 1000 when the glyph
                // width is also 0.
                advance = glyphWidth != 0f ? glyphWidth : state.Font.GetDefaultWidth() / 1000f;
            }
            // horizontal glyph scaling
            float horizontalScale = glyphWidth != 0f ? advance / glyphWidth : 1f;
            // horizontalScale stretches the outline to the actual advance: an advance of 0.55 on a
            // glyph 0.5 wide gives 1.1. Without a glyph width, the outline is not stretched.
            System.Drawing.Font font = state.Font.GetProgram().GetFont();
            System.Drawing.Drawing2D.GraphicsPath outline = new System.Drawing.Drawing2D.GraphicsPath(System.Drawing.Drawing2D.FillMode.Winding);
            // A single char holds values only up to 0xFFFF, so larger code points go through
            // CodePointConverter.ToChars; smaller ones are cast directly.
            if (0 != (codePoint >> 16))
            {
                // The outline is built at an em size of 1, so the scaling below gives the final
                // size.
                outline.AddString(new string(CodePointConverter.ToChars(codePoint)), font.FontFamily, (int)font.Style, 1f, new System.Drawing.PointF(0f, 0f), System.Drawing.StringFormat.GenericTypographic);
            }
            else
            {
                outline.AddString(((char)codePoint).ToString(), font.FontFamily, (int)font.Style, 1f, new System.Drawing.PointF(0f, 0f), System.Drawing.StringFormat.GenericTypographic);
            }
            // flip the Y axis of the glyph outline
            System.Drawing.Drawing2D.Matrix transform = new System.Drawing.Drawing2D.Matrix(matrix[0], matrix[1], -matrix[3], -matrix[4], matrix[6], matrix[7]);
            // With the default prepend order of Drawing2D.Matrix, outline points are first scaled
            // by font size and horizontal scale, then shifted by the descent, leading and rise
            // offsets, and finally mapped by the character matrix with its second row negated to
            // flip the outline.
            float descentOffset = descent * state.FontSize;
            float leadingOffset = leading * state.FontSize;
            transform.Translate(0f, -leadingOffset + descentOffset - state.Rise);
            transform.Scale(horizontalScale * state.FontSize, state.FontSize);
            outline.Transform(transform);
            // Empty outlines are not added to TextPath.
            if (outline.PointCount > 0)
            {
                TextPath.AddPath(outline, false);
            }

            // Mode 7 only clips and ends here; modes 4 to 6 go on to create a glyph as well.
            if (state.RenderMode == 7)
            {
                return;
            }
        }

        // character box from the baseline and the top line
        System.Drawing.PointF baseStart = new System.Drawing.PointF(start[0], start[1]);
        // The box corners run around the character: baseline start, baseline end, top-line end,
        // top-line start.
        System.Drawing.PointF baseEnd = new System.Drawing.PointF(end[0], end[1]);
        VectorPair topLine = character.GetTopLine();
        HomogeneousVector topStart = topLine.First();
        HomogeneousVector topEnd = topLine.Second();
        System.Drawing.PointF topLeft = new System.Drawing.PointF(topStart[0], topStart[1]);
        System.Drawing.PointF topRight = new System.Drawing.PointF(topEnd[0], topEnd[1]);

        // intersect the current path with the character box
        ClipRegion.__n0eeeb508002f4ede77608d2d();
        // The state's path is passed as the subject, and the four box corners, run through
        // ToScaledPoints, as the clip shape.
        this.AddOutlinePoints(state.Path, FlattenMode.Subject);
        ClipRegion.aasb(this.ToScaledPoints(new System.Drawing.PointF[] { baseStart, baseEnd, topRight, topLeft }), FlattenMode.Clip);

        // only visible characters are kept
        if (!ClipRegion.aezp(ClipMode.Intersection, ClipPaths) || (ClipPaths.Count == 0))
        {
            return;
        }

        LayoutBuilder.Glyph item = new LayoutBuilder.Glyph() { CodePoint = character.GetCodePoint(), Font = state.Font, OffsetLine = character.GetOffsetLine(), TextIndex = character.GetTextIndex() };
        item.FontSize = (float)MathHelper.Round((double)(Math.Abs(state.FontSize) * matrix.pqe()));
        item.CharSpacing = character.GetState().CharSpacing;
        // Mode 1 strokes only, so such glyphs take the stroke color. Mode 2 sets HasOutline and
        // keeps the fill color.
        item.IsStroked = 1 == state.RenderMode;
        item.TextColor = item.IsStroked ? strokeColor : fillColor;
        // Each kept character takes the next NextId value, so Order follows the sequence of
        // accepted characters.
        item.Order = NextId++;
        item.HasOutline |= (2 == state.RenderMode);

        // identify the direction of the baseline
        HomogeneousVector direction = end.Subtract(start).Normalize();
        // Baseline direction in whole degrees, from 0 to 359 after the correction below. A
        // baseline pointing straight down gives -90, which becomes 270.
        int angle = (int)System.Math.Round(System.Math.Atan2((double)direction[1], (double)direction[0]) * (180.0 / System.Math.PI));
        if (angle < 0)
        {
            angle = (angle + 360);
        }

        // direction relative to the page rotation
        int relativeAngle = (angle - this.Rotation);
        // With Rotation 90 and a baseline at 90 degrees, relativeAngle is 0.
        if (relativeAngle < 0)
        {
            relativeAngle = (relativeAngle + 360);
        }

        // Only relative angles 0, 90 and 270 take this branch; any other value, 180 included, goes
        // to the slanted branch. The absolute angle chooses the coordinate mapping below, while
        // relativeAngle chooses the container.
        if ((relativeAngle == 0) || (relativeAngle == 90) || (relativeAngle == 270))
        {
            switch (angle)
            {
                // vertical text from bottom to top
                case 90:
                    // Coordinates are taken relative to PageBounds and rotated so that Left and
                    // Right run along the text and Baseline across it. For a baseline from (100,
                    // 50) to (100, 62), with bounds at the origin and width 600, this gives Left
                    // 50, Right 62 and Baseline 500.
                    item.Left = start[1] - PageBounds.Y;
                    item.Right = end[1] - PageBounds.Y;
                    item.Baseline = PageBounds.Width - (start[0] - PageBounds.X);
                    break;

                // vertical text from top to bottom
                case 270:
                    item.Left = PageBounds.Height - (start[1] - PageBounds.Y);
                    item.Right = PageBounds.Height - (end[1] - PageBounds.Y);
                    item.Baseline = start[0] - PageBounds.X;
                    break;

                // upside-down text
                case 180:
                    item.Left = PageBounds.Width - (start[0] - PageBounds.X);
                    item.Right = PageBounds.Width - (end[0] - PageBounds.X);
                    item.Baseline = PageBounds.Height - (start[1] - PageBounds.Y);
                    break;

                default:
                    // Example: a baseline from (72, 700) to (80, 700), with bounds at the origin,
                    // gives Left 72, Right 80 and Baseline 700.
                    item.Left = start[0] - PageBounds.X;
                    item.Right = end[0] - PageBounds.X;
                    item.Baseline = start[1] - PageBounds.Y;
                    break;
            }

            // vertical extents relative to the baseline
            item.Ascent = item.FontSize * ascent;
            // Middle sits at 45 percent of the ascent above the baseline: with font size 10 and
            // ascent 0.8 it is Baseline + 3.6.
            item.Middle = item.Baseline + item.FontSize * ascent * 0.45f;
            item.Descent = item.FontSize * descent;
            item.Leading = item.FontSize * leading;

            item.Top = item.Baseline + item.Ascent;
            item.Bottom = item.Baseline + item.Descent;
            // ColumnGroup takes 90 and BottomArea takes 270, the same pairing
            // SplitOverlappingBlocks uses for image regions in those rotated frames.
            switch (relativeAngle)
            {
                case 90:
                    this.MergeOverlappingItems(ColumnGroup, item);
                    break;
                case 270:
                    this.MergeOverlappingItems(BottomArea, item);
                    break;
                default:
                    this.MergeOverlappingItems(MainArea, item);
                    break;
            }
        }
        else
        {
            // slanted text: group characters by direction and line
            int lineKey = (int)start.Subtract(new HomogeneousVector(0f, 0f, 1f)).Cross(direction)[2];
            // lineKey is the z component of the cross product of the start point with the
            // normalized direction, x times dy minus y times dx. That is the baseline's signed
            // distance from the origin perpendicular to the text, truncated to an integer, so
            // characters on one slanted line share it.
            LayoutBuilder.BoundsSummary summary = null;
            // BottomContainer holds one BoundsSummary per pair of relative angle and lineKey; the
            // first match is used.
            foreach (LayoutBuilder.BoundsSummary candidate in BottomContainer.Items)
            {
                if ((candidate.Angle == relativeAngle) && (candidate.LineKey == lineKey))
                {
                    summary = candidate;
                    break;
                }
            }
            if (summary == null)
            {
                // A new summary starts with inverted extents, so the first character's box
                // replaces them.
                summary = new LayoutBuilder.BoundsSummary();
                summary.Angle = relativeAngle;
                summary.LineKey = lineKey;
                summary.Left = summary.Bottom = float.MaxValue;
                summary.Right = summary.Top = float.MinValue;
                BottomContainer.Add(summary);
            }

            // positions along the text direction
            item.Left = direction.DotProduct(start);
            item.Right = direction.DotProduct(end);
            item.Baseline = 0f;
            item.Ascent = item.FontSize * ascent;
            item.Middle = item.FontSize * ascent * 0.45f;
            item.Descent = item.FontSize * descent;
            item.Leading = item.FontSize * leading;
            item.Top = item.Ascent;
            item.Bottom = item.Descent;

            // extend the line bounds by the character box
            VectorPair ascentLine = character.GetOffsetLine(ascent);
            HomogeneousVector ascentStart = ascentLine.First();
            HomogeneousVector ascentEnd = ascentLine.Second();
            VectorPair descentLine = character.GetOffsetLine(descent);
            HomogeneousVector descentStart = descentLine.First();
            HomogeneousVector descentEnd = descentLine.Second();
            // The character's page-space box is the bounding box of the ends of its ascent and
            // descent offset lines.
            float minX = System.Math.Min(System.Math.Min(ascentStart[0], ascentEnd[0]), System.Math.Min(descentStart[0], descentEnd[0]));
            float maxX = System.Math.Max(System.Math.Max(ascentStart[0], ascentEnd[0]), System.Math.Max(descentStart[0], descentEnd[0]));
            float maxY = System.Math.Max(System.Math.Max(ascentStart[1], ascentEnd[1]), System.Math.Max(descentStart[1], descentEnd[1]));
            float minY = System.Math.Min(System.Math.Min(ascentStart[1], ascentEnd[1]), System.Math.Min(descentStart[1], descentEnd[1]));
            summary.Left = System.Math.Min(summary.Left, minX);
            summary.Right = System.Math.Max(summary.Right, maxX);
            summary.Top = System.Math.Max(summary.Top, maxY);
            summary.Bottom = System.Math.Min(summary.Bottom, minY);
            // The summary's Order is the largest Order among its characters.
            summary.Order = System.Math.Max(summary.Order, item.Order);
            summary.Add(item);
        }
    }

    /// <summary>
    /// Builds CurrentPath from path operators and hands it on at painting operators. CurrentPoint
    /// and FigureStart carry the pen position and the open figure's start across calls, so calls
    /// must come in drawing order. Painting and unknown operators reset CurrentPath; the clip
    /// operators keep it.
    /// </summary>
    void IItemSink.AcceptFormat(PathCommand command)
    {
        ExportTarget state = command.GetState();
        _ = state.LineWidth;
        System.Drawing.PointF corner0, corner1, corner2, corner3;
        System.Drawing.PointF control1, control2, target;

        // encode shape according to operand list
        switch (command.GetOperator())
        {
            // path begin
            case PathCommand.PathOp.Move:
                // Move operands are x then y.
                CurrentPoint = (new System.Drawing.PointF(command.GetOperands()[0], command.GetOperands()[1]));
                FigureStart = (CurrentPoint);           // new beginning
                this.CurrentPath.StartFigure();
                break;

            // straight line
            case PathCommand.PathOp.Line:
                System.Drawing.PointF lineEnd = new System.Drawing.PointF(command.GetOperands()[0], command.GetOperands()[1]);
                // A line to the current point adds nothing. Otherwise the current point is read
                // back from the path.
                if (lineEnd != CurrentPoint)
                {
                    this.CurrentPath.AddLine(CurrentPoint, lineEnd);
                    CurrentPoint = (this.CurrentPath.GetLastPoint());
                }
                break;

            // bezier curve
            case PathCommand.PathOp.Curve:
                control1 = (new System.Drawing.PointF(command.GetOperands()[0], command.GetOperands()[1]));
                control2 = (new System.Drawing.PointF(command.GetOperands()[2], command.GetOperands()[3]));
                target = (new System.Drawing.PointF(command.GetOperands()[4], command.GetOperands()[5]));
                // Curve operands are three pairs: two control points and the end point.
                this.CurrentPath.AddBezier(CurrentPoint, control1, control2, target);
                CurrentPoint = (this.CurrentPath.GetLastPoint());
                break;

            // bezier curve whose first control point is the current point
            case PathCommand.PathOp.CurveFromCurrent:
                control2 = (new System.Drawing.PointF(command.GetOperands()[0], command.GetOperands()[1]));
                target = (new System.Drawing.PointF(command.GetOperands()[2], command.GetOperands()[3]));
                // The current point serves as both start and first control point; the operands
                // give only the second control point and the end.
                this.CurrentPath.AddBezier(CurrentPoint, CurrentPoint, control2, target);
                CurrentPoint = (this.CurrentPath.GetLastPoint());
                break;

            // bezier curve whose second control point is the end point
            case PathCommand.PathOp.CurveToEnd:
                control1 = (new System.Drawing.PointF(command.GetOperands()[0], command.GetOperands()[1]));
                control2 = (new System.Drawing.PointF(command.GetOperands()[2], command.GetOperands()[3]));
                // Only two operand pairs are read, and CurrentPoint afterwards is the shared
                // second point.
                this.CurrentPath.AddBezier(CurrentPoint, control1, control2, control2);
                CurrentPoint = (this.CurrentPath.GetLastPoint());
                break;

            // rectangle
            case PathCommand.PathOp.Rectangle:
                // Operands are x, y, width and height.
                float x = command.GetOperands()[0],
                      y = command.GetOperands()[1],
                      width = command.GetOperands()[2],
                      height = command.GetOperands()[3];

                // replace a 0-value by the default size
                bool zeroWidth = (width == 0);
                // Example: width -4 at x 10 becomes x 6 and width 4. A zero width first becomes
                // state.DefaultSize and is normalized the same way if that size is negative.
                if (zeroWidth)
                {
                    width = state.DefaultSize;
                }

                // change left bottom corner for negative width
                bool negativeWidth = (width < 0);
                if (negativeWidth)
                {
                    x += (width);
                    width = (-width); // take absolute value
                }

                // replace a 0-value by the default size
                bool zeroHeight = (height == 0);
                if (zeroHeight)
                {
                    height = state.DefaultSize;
                }

                // change left bottom corner for negative height
                bool negativeHeight = (height < 0);
                if (negativeHeight)
                {
                    y += (height); // add negative (!) height --> real left bottom
                    height = -height;   // --> height
                }

                // ignore rectangles without measurements
                bool empty = ((width == 0) || (height == 0));
                // A side can still be 0 here only when DefaultSize is 0. The rectangle is then
                // dropped and CurrentPoint is left unchanged.
                if (empty)
                {
                    return;
                }
                // Each rectangle becomes its own closed figure of four lines, starting at the
                // normalized corner (x, y).
                this.CurrentPath.StartFigure();

                corner0 = new System.Drawing.PointF(x, y);
                corner1 = new System.Drawing.PointF(x + width, y);
                corner2 = new System.Drawing.PointF(x + width, y + height);
                corner3 = new System.Drawing.PointF(x, y + height);

                this.CurrentPath.AddLine(corner0, corner1);
                this.CurrentPath.AddLine(corner1, corner2);
                this.CurrentPath.AddLine(corner2, corner3);
                this.CurrentPath.AddLine(corner3, corner0);

                this.CurrentPath.CloseFigure();

                // update coordinates of current state
                CurrentPoint = corner0;
                // That first corner also becomes the figure start for a later Close.
                FigureStart = corner0;
                break;

            // close current contour
            case PathCommand.PathOp.Close:
                // The closing segment is drawn explicitly before the figure is closed, and
                // CurrentPoint is left where it was.
                this.CurrentPath.AddLine(CurrentPoint, FigureStart);
                this.CurrentPath.CloseFigure();
                break;

            // stroke path
            case PathCommand.PathOp.Stroke:
                // The helper gets the whole accumulated path. Resetting afterwards starts the next
                // path empty, while CurrentPoint and FigureStart keep their values.
                this.FlattenAndClip(state);
                this.CurrentPath.Reset();
                break;

            // close and stroke path
            case PathCommand.PathOp.CloseStroke:
                this.CurrentPath.AddLine(CurrentPoint, FigureStart);
                this.CurrentPath.CloseFigure();
                this.FlattenAndClip(state);
                this.CurrentPath.Reset();
                break;

            // fill with non-zero winding rule
            case PathCommand.PathOp.FillWinding:
                // FillMode is set before painting so the helper sees the rule chosen by the
                // operator.
                this.CurrentPath.FillMode = System.Drawing.Drawing2D.FillMode.Winding;
                this.FlattenAndFill(state);
                this.CurrentPath.Reset();
                break;

            // fill with alternate rule
            case PathCommand.PathOp.FillAlternate:
                this.CurrentPath.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
                this.FlattenAndFill(state);
                this.CurrentPath.Reset();
                break;

            // fill and stroke with non-zero winding rule
            case PathCommand.PathOp.FillStroke:
                this.CurrentPath.FillMode = System.Drawing.Drawing2D.FillMode.Winding;
                // Fill-and-stroke operators go through FlattenFillAndClip instead of the separate
                // fill or stroke helpers.
                this.FlattenFillAndClip(state);
                this.CurrentPath.Reset();
                break;

            // fill and stroke with alternate rule
            case PathCommand.PathOp.FillStrokeAlternate:
                this.CurrentPath.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
                this.FlattenFillAndClip(state);
                this.CurrentPath.Reset();
                break;

            // close, fill and stroke with non-zero winding rule
            case PathCommand.PathOp.CloseFillStroke:
                this.CurrentPath.AddLine(CurrentPoint, FigureStart);
                this.CurrentPath.CloseFigure();
                this.CurrentPath.FillMode = System.Drawing.Drawing2D.FillMode.Winding;
                this.FlattenFillAndClip(state);
                this.CurrentPath.Reset();
                break;

            // close, fill and stroke with alternate rule
            case PathCommand.PathOp.CloseFillStrokeAlternate:
                this.CurrentPath.AddLine(CurrentPoint, FigureStart);
                this.CurrentPath.CloseFigure();
                this.CurrentPath.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
                this.FlattenFillAndClip(state);
                this.CurrentPath.Reset();
                break;

            // clipping path set: either non-zero winding or alternate winding rule
            case PathCommand.PathOp.ClipWinding:
                this.CurrentPath.FillMode = System.Drawing.Drawing2D.FillMode.Winding;
                // Clip operators pass the path to AddPolygons without resetting it, so the same
                // figures remain for the painting operator that follows.
                this.AddPolygons(state, this.CurrentPath);
                break;

            case PathCommand.PathOp.ClipAlternate:
                this.CurrentPath.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
                this.AddPolygons(state, this.CurrentPath);
                break;

            // ignore any unknown operators
            default:
                // An unknown operator drops the path built so far.
                this.CurrentPath.Reset();
                break;
        }
    }
}
