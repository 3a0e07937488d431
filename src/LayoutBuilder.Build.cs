/*
 * Converts the blocks of one page into document content. Build opens a new section sized to the
 * page, with margins, orientation and an optional background shape, and stores its style sheet in
 * PageStyleSettings, which ClampToPage reads afterwards. LayoutBlocks walks a container's blocks
 * and emits paragraphs for text lines and tables for table blocks; LayoutTableRows calls
 * LayoutBlocks again for each cell's content. CollectShapes and CollectShapesInRegion turn groups
 * of blocks into floating shapes through CreateElement, which picks a builder by block type.
 * RasterizePictures draws picture tiles into one bitmap, hands it to the OnPictureFound handler,
 * and lays out whatever data comes back with a nested LayoutBuilder.
 */
using System;
internal partial class LayoutBuilder : IItemSink
{
    /// <summary>
    /// Turns the blocks of a container into paragraphs and tables in target. Vertical gaps between
    /// blocks become spacing or empty paragraphs. A pending column break is emitted once, at the
    /// first chance, and then cleared.
    /// </summary>
    protected void LayoutBlocks(GroupList target, Container container, bool insert_break)
    {
        // The same list is reused for every line that is checked for overlapping shapes; it is
        // cleared after each successful collection, so each lookup starts empty.
        System.Collections.Generic.List<Block> to_hide = new System.Collections.Generic.List<Block>();
        // Inside a table cell a pending column break is placed in the first filler paragraph, and
        // lines can pick up the shapes that overlap them.
        bool is_inside = container.Owner != null && container.Owner.Kind == NodeKind.Cell;

        for (int k = 0; k < container.Count(); k++)
        {
            Block el = container.GetItem(k);
            // Coordinates grow upward, so Top is above Bottom and a gap is the previous bottom
            // minus this top. Example: previous Bottom 700 and this Top 680 give a top_space of
            // 20. For the first block the container's own Top is used instead.
            double top_space = (k > 0 ? container.GetItem(k - 1).Bottom - el.Top : container.Top - el.Top);
            int split_count = 0;
            double deltaTop = 0;

            // Gaps smaller than 0.05 are treated as none, so no filler paragraphs are added for
            // them.
            if (top_space >= 0.05)
            {
                // AppendSegments takes top_space by ref and may use up part of it. It returns how
                // many paragraphs it appended to target. The last flag is true only for blocks
                // that are not text lines.
                if (!is_inside)
                    split_count = AppendSegments(target, ref top_space, 12, 6, !(el is BoxSegment));
                else
                {
                    // Inside a cell a pending break also forces the flag on, so that the break can
                    // go into a filler paragraph.
                    split_count = AppendSegments(target, ref top_space, 12, 6, insert_break || !(el is BoxSegment));

                    // Inside a cell, the column break goes into the first filler paragraph just
                    // added rather than into a new one.
                    if (insert_break && split_count > 0)
                    {
                        // The appended paragraphs are the last split_count entries of target, so
                        // this index picks the first of them. Example: Count 7 and split_count 2
                        // give index 5.
                        ElementGroup cc = (ElementGroup)target[target.Count - split_count];
                        cc.GetInlines().Add(new FrameElement(Document, BreakKind2.Column));
                        insert_break = false;
                    }
                }
            }

            // A remaining gap below the threshold is not kept as spacing. It becomes deltaTop and
            // shifts the block instead. Otherwise the gap goes through MathHelper.tvo, which also
            // writes deltaTop by ref.
            if (top_space < 0.05)
            {
                deltaTop = top_space;
                top_space = 0;
            }
            else
                top_space = (float)MathHelper.tvo(20, top_space, ref deltaTop);

            // Both edges move together, so the height stays the same. The next iteration measures
            // its gap from this block's Bottom.
            el.Top += (float)deltaTop;
            el.Bottom += (float)deltaTop;

            // Each text line becomes its own paragraph. Its vertical gap is carried only as space
            // before, and the space after is 0.
            if (el is BoxSegment)
            {
                ElementGroup s = new ElementGroup(Document);
                target.Add(s);

                s.GetParagraphFormat().SetSpaceBefore(top_space);
                s.GetParagraphFormat().SetSpaceAfter(0);

                // A break that no filler paragraph took goes at the start of this line's paragraph
                // and is then cleared.
                if (insert_break)
                {
                    s.GetInlines().Add(new FrameElement(Document, BreakKind2.Column));
                    insert_break = false;
                }

                // The overlap search runs only when wrapping in cells is enabled, the block is
                // inside a cell, and it is not the very first content of the cell; a filler
                // paragraph before it counts as earlier content. The & evaluates both operands,
                // which only affects evaluation, not the result.
                bool is_adjusted_height = (Options.GetWrapInCells() & is_inside) && (k > 0 || split_count > 0);
                if (is_adjusted_height)
                {
                    BoxSegment by_el = (BoxSegment)el;
                    float base_height = 0;

                    // base_height extends the search area down to the container's bottom or to the
                    // next non-line block. It stays 0 when the next block is another line.
                    // Example: line Bottom 480 and next Top 470 give 10.
                    bool is_last = k == container.Count() - 1;
                    if (is_last)
                        base_height = by_el.Bottom - container.Bottom;
                    else
                    {
                        bool is_not_fused_next = !(container.GetItem(k + 1) is BoxSegment);
                        if (is_not_fused_next)
                            base_height = by_el.Bottom - container.GetItem(k + 1).Top;
                    }

                    // The rectangle starts top_space above the line's top and has a negative
                    // height, so it reaches downward in these upward coordinates. It spans the
                    // line, its gap and base_height, across the full container width.
                    var text_rect = new System.Drawing.RectangleF(container.Left, by_el.Top + (float)top_space, container.Width, -by_el.Height - (float)top_space - base_height);
                    // CollectIn adds to to_hide the page items found in the rectangle. A count
                    // above zero means some shapes lie on this line.
                    bool has_fused = OutputPage.CollectIn(to_hide, text_rect, false) > 0;

                    if (has_fused)
                    {
                        // The found items are taken off OutputPage so they are not output twice.
                        // They are then added inline to this paragraph, anchored relative to the
                        // rectangle's top.
                        OutputPage.RemoveItems(to_hide);

                        System.Collections.Generic.List<ContainerNode2> text = CollectShapesInRegion(to_hide, text_rect, Options.GetGroupShapes());
                        foreach (ContainerNode2 wc in text)
                            s.GetInlines().Add(wc);

                        to_hide.Clear();
                    }
                }

                // The line's text is written into the paragraph after any inline shapes were
                // added. The last argument is true here and false when text boxes are filled.
                EmitLine(s, container, (BoxSegment)el, true);
            }
            else if (el is ClipGroup)
            {
                // Before a table, a pending break gets a paragraph of its own with auto single
                // line spacing and no spacing before or after, so that it adds as little height as
                // possible.
                if (insert_break)
                {
                    ElementGroup cc = new ElementGroup(Document);

                    target.Add(cc);
                    cc.GetParagraphFormat().SetLineSpacingRule(Alignment.Auto);
                    cc.GetParagraphFormat().SetLineSpacing(1);
                    cc.GetParagraphFormat().SetSpaceBefore(0);
                    cc.GetParagraphFormat().SetSpaceAfter(0);
                    cc.GetInlines().Add(new FrameElement(Document, BreakKind2.Column));

                    insert_break = false;
                }

                // A table has no paragraph to carry the gap, so the gap is added to its position
                // before its rows are built.
                el.Top += (float)top_space;
                el.Bottom += (float)top_space;

                LayoutTableRows(target, container, (ClipGroup)el);
            }
        }
    }

    /// <summary>
    /// Nothing is written when the border is missing or has an empty colour. Otherwise the dash
    /// flag picks dashed or single, and the line width goes through MathHelper.tvo.
    /// </summary>
    private void ApplyBorder(BorderStyle border, ElementKind3 side, BorderCollection borders)
    {
        if (border == null || border.Color == System.Drawing.Color.Empty)
            return;

        DashStyle3 et = border.IsDashed ? DashStyle3.Dashed : DashStyle3.Single;
        borders.SetBorder(side, et, new Color2(border.Color.ToArgb()), MathHelper.tvo(20, border.LineWidth));
    }

    protected void LayoutTableRows(GroupList target, Block parent, ClipGroup table)
    {
        // The table's offset from its parent's left edge becomes the left indent. When CreateTable
        // passes the table as its own parent, this is 0.
        double indent = table.Left - parent.Left;

        TableElement2 page_grid = new TableElement2(Document);
        target.Add(page_grid);
        page_grid.GetFormat().SetLeftIndent(MathHelper.tvo(20, indent));
        page_grid.GetFormat().SetAlignment(Alignment3.Left);
        page_grid.GetFormat().SetAutoFit(false);
        page_grid.GetFormat().SetPadding(new Padding(new double?(0)));

        // Every row gets a fixed height and may not break across pages or repeat as a header.
        for (int k = 0; k < table.RowCount(); k++)
        {
            var row = table.Row(k);
            var rd = new CellElement(Document);

            page_grid.altn().Add(rd);
            rd.aivz().SetHeight(MathHelper.tvo(20, row.Height));
            rd.aivz().SetAllowBreak(false);
            rd.aivz().SetRepeatHeader(false);

            // m moves by the column span, so the extra columns a merged cell covers are skipped.
            // Example: a cell spanning 2 columns at m 0 moves the next read to m 2.
            for (int m = 0; m < row.CellCount(); )
            {
                var node = row.Cell(m);
                // A merged cell returns the same Owner in every row it covers. Its row and span
                // data come from that owner.
                var cell = node.Owner;

                var grid_cell = new Cell5(Document);
                rd.oir().Add(grid_cell);

                // Shading is set only when a fill colour is present.
                grid_cell.GetFill().SetWidth(new CellSize(MathHelper.tvo(20, cell.Width), DimensionUnit.Point));
                if (!node.FillColor.IsEmpty)
                    grid_cell.GetFill().SetShading(new Color2(node.FillColor.ToArgb()));
                grid_cell.GetFill().SetVerticalAlignment(cell.VerticalAlignment);
                grid_cell.GetFill().SetPadding(new Padding(new double?(0)));

                // Left and right borders are applied in every row the cell covers.
                ApplyBorder(cell.LeftBorder, ElementKind3.Left, grid_cell.GetFill().GetBorders());
                ApplyBorder(cell.RightBorder, ElementKind3.Right, grid_cell.GetFill().GetBorders());

                // Only the row where the cell starts gets the spans, the top border and the
                // content. Later rows it covers get an empty cell with the column span only.
                if (cell.Row == k)
                {
                    grid_cell.RowSpan = cell.RowSpan;
                    grid_cell.ColumnSpan = cell.ColumnSpan;

                    ApplyBorder(cell.TopBorder, ElementKind3.Top, grid_cell.GetFill().GetBorders());

                    if (cell.Content != null)
                        LayoutBlocks(grid_cell.GetChildren(), cell.Content, false);
                }
                else
                    grid_cell.ColumnSpan = cell.ColumnSpan;

                // The bottom border goes only on the last row a cell covers. Example: Row 2 with
                // RowSpan 3 gives cell_end 4.
                int cell_end = cell.Row + cell.RowSpan - 1;
                if (cell_end == k)
                    ApplyBorder(cell.BottomBorder, ElementKind3.Bottom, grid_cell.GetFill().GetBorders());

                m += cell.ColumnSpan;
            }
        }
    }

    private ShapeBase2 CreateTextBox(BoundsSummary summary, Block parent)
    {
        // The centre of the summary is taken relative to PageBounds and then turned into unrotated
        // page coordinates. Example: Rotation 90, loc (100, 200) and page height 800 give (200,
        // 700). Rotations other than 90, 180 and 270 leave loc as it is.
        var loc = new System.Drawing.PointF((summary.Left + summary.Right) / 2f - PageBounds.X, (summary.Bottom + summary.Top) / 2f - PageBounds.Y);

        switch (Rotation)
        {
            case 90:
                loc = new System.Drawing.PointF(loc.Y, PageSize.Height - loc.X);
                break;
            case 180:
                loc = new System.Drawing.PointF(PageSize.Width - loc.X, PageSize.Height - loc.Y);
                break;
            case 270:
                loc = new System.Drawing.PointF(PageSize.Width - loc.Y, loc.X);
                break;
        }

        // The summary's contents move into one new line holding one word. The summary is then
        // cleared and left holding only that line, so the caller's summary is changed.
        BoxSegment circle = new BoxSegment(summary);
        LayoutWord draw = new LayoutWord(circle);
        circle.Add(draw);
        draw.AddAll(summary);

        summary.Clear();
        summary.Add(circle);

        draw.UpdateBounds();
        draw.Offset = 0;
        // The line spacing is the negative of the word's absolute height.
        circle.LineSpacing = -Math.Abs(draw.Height);
        circle.UpdateBounds();

        circle.Indent = circle.Left;
        circle.TextLeft = circle.Left;
        circle.TextRight = circle.Right;

        // The bounds are recentred on loc with the word's size, and the negative height makes the
        // box reach downward from its top.
        summary.SetBounds(new System.Drawing.RectangleF(loc.X - draw.Width / 2, loc.Y + draw.Height / 2, draw.Width, -draw.Height));

        // The shape's offset is measured from the parent: right from its left edge and down from
        // its top edge.
        var cl_sh = new Shape2(Document, new DocumentContext(new Point3(summary.Left - parent.Left, parent.Top - summary.Top), new Size2(summary.Width, summary.Height)));
        cl_sh.GetOutline().GetOwner().hje();
        var em = cl_sh.GetGeometry();
        em.abib(global::LabelSide.Bottom);
        em.abib(new Padding(new double?(0)));

        // The shape is turned by the negative of the summary's angle. Its paragraph has no
        // spacing, so the text fills the box.
        cl_sh.lta((double)(-summary.Angle));
        ElementGroup c = new ElementGroup(Document);
        em.alkf().Add(c);
        c.GetParagraphFormat().SetSpaceBefore(0);
        c.GetParagraphFormat().SetSpaceAfter(0);
        EmitLine(c, circle, circle, false);

        return cl_sh;
    }

    private ShapeBase2 CreatePicture(BitmapTile tile, Block parent)
    {
        ShapeBase2 img;

        using (var memstr = new System.IO.MemoryStream())
        {
            // The image is saved as PNG and then disposed, so the tile's image cannot be used
            // after this call.
            tile.GetImage().Save(memstr, System.Drawing.Imaging.ImageFormat.Png);
            tile.GetImage().Dispose();

            // A tile outside a cell becomes a positioned, cropped picture without an outline,
            // turned by the tile's angle.
            if (tile.Cell == null)
            {
                var iimgs = new PictureShape(Document, new DocumentContext(new Point3(tile.Left - parent.Left, parent.Top - tile.Top), new Size2(tile.Width, tile.Height)), memstr, SautinSoft.Document.Drawing.PictureFormat.Png);

                iimgs.GetImageData().Crop(tile.GetCrop());

                iimgs.GetOutline().Width = 0;
                iimgs.lta((double)tile.Angle);
                img = iimgs;
            }
            else
            {
                // A tile inside a cell is wrapped: a shape with no outline and no fill holds a
                // paragraph, whose Comment carries the cell's label and wraps the cropped picture.
                var grp = new Shape2(Document, new DocumentContext(new Point3(tile.Left - parent.Left, parent.Top - tile.Top), new Size2(tile.Width, tile.Height)));
                grp.GetOutline().Width = 0;
                grp.GetOutline().GetOwner().hje();
                grp.aigk().hje();

                grp.lta((double)tile.Angle);

                var glyph = new ElementGroup(Document);
                var iimgs = new PictureShape(Document, new ImageSource(new Size2(tile.Width, tile.Height)), memstr, SautinSoft.Document.Drawing.PictureFormat.Png);
                iimgs.GetImageData().Crop(tile.GetCrop());
                glyph.GetInlines().Add(new Comment(Document, tile.Cell.label, new ContainerNode2[] { iimgs }));

                grp.GetGeometry().abib(new Padding(new double?(0)));
                grp.GetGeometry().abic(true);
                grp.GetGeometry().alkf().Add(glyph);

                img = grp;
            }
        }

        return img;
    }

    private ShapeBase2 CreatePolygon(LabelRun run, Block parent)
    {
        // The path uses local coordinates, with x measured from run.Left and y measured down from
        // run.Top. Example: Left 100, Top 500 and point (130, 470) give (30, 30).
        var grp = new Shape2(Document, new ImageSource(new Size2(run.Width, run.Height)));
        grp.GetOutline().GetOwner().hje();

        Shape2 rg = grp;
        {
            var shape = rg.GetFill().GetPaths().CreateElement(new Size2(run.Width, run.Height));
            shape.AddMove(new Point3(run.Points[0].X - run.Left, run.Top - run.Points[0].Y));
            for (int k = 1; k < run.Points.Length; k++)
                shape.AddLine(new Point3(run.Points[k].X - run.Left, run.Top - run.Points[k].Y));

            // The figure is closed only when it has more than one point and its first and last
            // points are equal.
            if (run.Points.Length > 1 && run.Points[0] == run.Points[run.Points.Length - 1])
                shape.CloseFigure();

            // A stroked run gets a coloured outline. LineCap 1 maps to round and 2 to square, with
            // flat otherwise; LineJoin 1 maps to round and 2 to bevel, with miter otherwise. A run
            // that is not stroked gets a fill in the same colour instead.
            if (run.IsStroke)
            {
                var bo = rg.GetOutline();
                bo.GetOwner().hje(new Color2(run.Color.ToArgb()));
                bo.Width = run.LineWidth;
                switch (run.LineCap)
                {
                    case 1:
                        bo.SetStroke(Pen2.Round);
                        break;
                    case 2:
                        bo.SetStroke(Pen2.Square);
                        break;
                    default:
                        bo.SetStroke(Pen2.Flat);
                        break;
                }
                bo.SetFill(run.IsDashed ? ArrowStyle.Dash : ArrowStyle.Solid);
                switch (run.LineJoin)
                {
                    case 1:
                        bo.SetJoin(LineJoin2.Round);
                        break;
                    case 2:
                        bo.SetJoin(LineJoin2.Bevel);
                        break;
                    default:
                        bo.SetJoin(LineJoin2.Miter);
                        break;
                }
            }
            else
                rg.aigk().hje(new Color2(run.Color.ToArgb()));
        }

        ShapeBase2 img;
        // Outside a cell the path shape is positioned relative to the parent. Inside a cell it is
        // wrapped in a shape and a Comment with the cell's label, as in CreatePicture.
        if (run.Cell == null)
        {
            grp.lta(new DocumentContext(new Point3(run.Left - parent.Left, parent.Top - run.Top), new Size2(run.Width, run.Height)));
            img = grp;
        }
        else
        {
            var grp2 = new Shape2(Document, new DocumentContext(new Point3(run.Left - parent.Left, parent.Top - run.Top), new Size2(run.Width, run.Height)));
            grp2.GetOutline().Width = 0;
            grp2.GetOutline().GetOwner().hje();
            grp2.aigk().hje();

            var cc = new ElementGroup(Document);
            cc.GetInlines().Add(new Comment(Document, run.Cell.label, new ContainerNode2[] { grp }));
            grp2.GetGeometry().abib(new Padding(new double?(0)));
            grp2.GetGeometry().abic(true);
            grp2.GetGeometry().alkf().Add(cc);
            img = grp2;
        }

        return img;
    }

    private ShapeBase2 CreateTable(ClipGroup table, Block parent)
    {
        // The shape takes the table's size and offset. Its rows are laid out with the table as
        // their own parent, so their indent is 0.
        var grp = new Shape2(Document, new DocumentContext(new Point3(table.Left - parent.Left, parent.Top - table.Top), new Size2(table.Width, table.Height)));
        grp.GetOutline().GetOwner().hje();

        var em = grp.GetGeometry();
        em.abib(global::LabelSide.Center);
        em.abib(new Padding(new double?(0)));

        LayoutTableRows(em.alkf(), (Block)table, table);

        return grp;
    }

    /// <summary>
    /// Returns null for block kinds it has no builder for. Both callers skip null results.
    /// </summary>
    private ShapeBase2 CreateElement(Block element, Block parent)
    {
        if (element is LabelRun)
            return CreatePolygon((LabelRun)element, parent);
        else if (element is BitmapTile)
            return CreatePicture((BitmapTile)element, parent);
        else if (element is ImageNode)
        {
            ImageNode bo = (ImageNode)element;
            var tb = bo.CreateShape();
            // An image node builds its own shape, which is then given the node's size and its
            // offset from the parent.
            tb.lta(new DocumentContext(new Point3(bo.Left - parent.Left, parent.Top - bo.Top), new Size2(bo.Width, bo.Height)));

            return tb;
        }
        else if (element is ClipGroup)
            return CreateTable((ClipGroup)element, parent);
        else if (element is BoundsSummary)
            return CreateTextBox((BoundsSummary)element, parent);
        else
            return null;
    }

    /// <summary>
    /// Every item in groups.Items is cast to BlockGroup by the foreach, so any other item type
    /// throws.
    /// </summary>
    protected System.Collections.Generic.List<ContainerNode2> CollectShapes(BlockGroup groups, bool group_shapes)
    {
        System.Collections.Generic.List<ContainerNode2> els = new System.Collections.Generic.List<ContainerNode2>();

        foreach (BlockGroup bo in groups.Items)
        {
            // Grouping applies only to groups with more than one block. Those are sorted and
            // placed as one group shape whose children are positioned relative to the group. Other
            // blocks are placed on their own, with themselves as parent, so their inner offset is
            // zero.
            bool is_grouped = group_shapes && bo.Count() > 1;
            if (is_grouped)
            {
                bo.Sort();

                // The distance from the page top comes from the upward coordinates. Example: page
                // height 792 and Top 700 give 92. The shape sits behind the text, and Order is
                // passed on as its stacking value.
                var height = PageSize.Height - bo.Top;
                var room = new ImageLayout(new PositionMode(bo.Left, UnitKind.Point, HorizontalAnchor.Page), new WrapStyle(height, UnitKind.Point, VerticalAnchor.Page), new Size2(bo.Width, bo.Height));
                room.hsj(Alignment2.BehindText);
                room.hsk(true);
                room.SetLayoutInCell(false);
                room.hsj((int)bo.Order);

                var grp = new ShapeGroup(Document, room);
                grp.SetChildSize(grp.GetLayout().GetSize());
                foreach (Block el in bo.Items)
                {
                    var shape = CreateElement(el, bo);
                    if (shape != null)
                        grp.GetShapes().Add(shape);
                }

                els.Add((ContainerNode2)grp);
            }
            else
            {
                foreach (Block el in bo.Items)
                {
                    var shape = CreateElement(el, el);
                    if (shape != null)
                    {
                        var height = PageSize.Height - el.Top;
                        var room = new ImageLayout(new PositionMode(el.Left, UnitKind.Point, HorizontalAnchor.Page), new WrapStyle(height, UnitKind.Point, VerticalAnchor.Page), shape.GetLayout().GetSize());
                        room.hsj(Alignment2.BehindText);
                        room.hsk(true);
                        room.SetLayoutInCell(false);
                        room.hsj((int)el.Order);

                        shape.lta(room);
                        els.Add((ContainerNode2)shape);
                    }
                }
            }
        }

        return els;
    }

    protected System.Collections.Generic.List<ContainerNode2> CollectShapesInRegion(System.Collections.Generic.List<Block> items, System.Drawing.RectangleF region, bool group_shapes)
    {
        System.Collections.Generic.List<ContainerNode2> els = new System.Collections.Generic.List<ContainerNode2>();

        // Same as CollectShapes, but the vertical offset is taken relative to the paragraph as
        // region.Top minus the block's Top. Example: region Top 510 and block Top 500 give 10.
        // Every item in items must be a BlockGroup, or the cast throws.
        foreach (BlockGroup b in items)
        {
            bool is_grouped = group_shapes && b.Count() > 1;
            if (is_grouped)
            {
                b.Sort();

                var room = new ImageLayout(new PositionMode(b.Left, UnitKind.Point, HorizontalAnchor.Page), new WrapStyle((region.Top - b.Top), UnitKind.Point, VerticalAnchor.Paragraph), new Size2(b.Width, b.Height));
                room.hsj(Alignment2.BehindText);
                room.hsk(true);
                room.SetLayoutInCell(false);
                room.hsj((int)b.Order);

                var grp = new ShapeGroup(Document, room);
                grp.SetChildSize(grp.GetLayout().GetSize());
                foreach (Block el in b.Items)
                {
                    var shape = CreateElement(el, b);
                    if (shape != null)
                        grp.GetShapes().Add(shape);
                }

                els.Add((ContainerNode2)grp);
            }
            else
            {
                foreach (Block el in b.Items)
                {
                    var shape = CreateElement(el, el);
                    if (shape != null)
                    {
                        var room = new ImageLayout(new PositionMode(el.Left, UnitKind.Point, HorizontalAnchor.Page), new WrapStyle((region.Top - el.Top), UnitKind.Point, VerticalAnchor.Paragraph), shape.GetLayout().GetSize());
                        room.hsj(Alignment2.BehindText);
                        room.hsk(true);
                        room.SetLayoutInCell(false);
                        room.hsj((int)el.Order);

                        shape.lta(room);
                        els.Add((ContainerNode2)shape);
                    }
                }
            }
        }

        return els;
    }

    protected void ReplaceRootBlock()
    {
        // With grouping, CombineBounds builds the groups from the current items before OutputPage
        // is cleared and replaced. Otherwise all items go into one BlockGroup that becomes the
        // only item, which is the shape CollectShapes expects.
        if (Options.GetGroupShapes())
        {
            var grp = CombineBounds(OutputPage, 2);
            OutputPage.Clear();

            OutputPage = grp;
        }
        else
        {
            var t = new BlockGroup();
            t.AddAll(OutputPage);
            OutputPage.Clear();

            OutputPage.Add(t);
        }
    }

    private void FillBackground(NodeGroup section)
    {
        // The background is a page-sized rectangle behind the text, held by a paragraph in font
        // size 1 in the default header. It replaces whatever the section already held there, and
        // the header distance is set to 0.
        ElementGroup back = new ElementGroup(Document);
        back.akfz().SetFontSize(1);

        var room = new ImageLayout(new PositionMode(0, UnitKind.Point, HorizontalAnchor.Page), new WrapStyle(0, UnitKind.Point, VerticalAnchor.Page), new Size2(PageSize.Width, PageSize.Height));
        room.hsj(Alignment2.BehindText);
        room.hsj(0);

        var vr = new Shape2(Document, room);
        vr.GetOutline().GetOwner().hje();
        vr.aigk().hje(new Color2(BackgroundColor.ToArgb()));

        back.GetInlines().Add(vr);

        BodyPart c = new BodyPart(Document, FooterKind.HeaderDefault);
        c.akez().Add(back);

        section.GetAnchor().Clear();
        section.GetAnchor().Add(c);
        section.GetStyleSheet().SetHeaderDistance(0);
    }

    /// <summary>
    /// Needs PageStyleSettings from Build. Each margin is reduced to at most the area's distance
    /// from that page edge, and the area's edge is then set to the margin. The bottom check uses
    /// the area bottom minus 3.
    /// </summary>
    protected void ClampToPage(Container area)
    {
        var z = PageStyleSettings.ambx();

        z.Left = Math.Min(z.Left, MathHelper.tvo(20, area.Left));
        area.Left = (float)z.Left;

        z.SetRight(Math.Min(z.GetRight(), MathHelper.tvo(20, PageSize.Width - area.Right)));
        area.Right = PageSize.Width - (float)z.GetRight();

        z.Top = Math.Min(z.Top, MathHelper.tvo(20, PageSize.Height - area.Top));
        area.Top = PageSize.Height - (float)z.Top;

        z.SetBottom(Math.Min(z.GetBottom(), MathHelper.tvo(20, area.Bottom - 3)));
        area.Bottom = (float)z.GetBottom();
    }

    public virtual void Build()
    {
        // Detection steps run only when layout detection is on, and each of them depends on its
        // own option. Pictures are painted only when raster mode is Off.
        ApplyPageBackground();
        SplitOverlappingBlocks();

        if (Options.GetDetectLayout())
        {
            if (Options.GetMergeRuns())
                MergeAdjacentRuns(MiddleContainer);

            if (Options.GetExtractRegions())
            {
                var temp = ExtractRegionGroups(Blocks);
                MiddleContainer.AddAll(temp);
            }

            if (Options.GetRasterMode() != RasterMode.Off)
                RasterizePictures();
        }

        PaintBlocks(Options.GetRasterMode() == RasterMode.Off);

        var p = System.Linq.Enumerable.LastOrDefault<NodeGroup>(Document.alqi());

        // The first page gets a continuous section. Later pages start a new page, and if the
        // previous last section had anchor content, the new section gets an empty default header
        // of its own.
        if (p == null)
        {
            p = new NodeGroup(Document);
            p.GetStyleSheet().SetSectionStart(SectionBreak.Continuous);
        }
        else
        {
            var has_content = p.GetAnchor().Count > 0;

            p = new NodeGroup(Document);
            p.GetStyleSheet().SetSectionStart(SectionBreak.NewPage);

            if (has_content)
            {
                BodyPart c = new BodyPart(Document, FooterKind.HeaderDefault);
                p.GetAnchor().Add(c);
            }
        }

        p.GetStyleSheet().SetPageWidth(MathHelper.tvo(20, PageSize.Width));
        p.GetStyleSheet().SetPageHeight(MathHelper.tvo(20, PageSize.Height));

        if (PageSize.Width > PageSize.Height)
            p.GetStyleSheet().SetOrientation(PageVerticalAlign.Landscape);

        // Stored margins for the paper size and orientation are cloned before they are edited, so
        // the shared entry stays unchanged. The header distance, footer distance and gutter are
        // then set to 0.
        PageMargins margins = PageMargins.Find(p.GetStyleSheet().GetPaperSize(), p.GetStyleSheet().GetPageOrientation());
        if (margins != null)
        {
            margins = margins.Clone();
            p.GetStyleSheet().SetPageMargins(margins);
        }
        else
            margins = p.GetStyleSheet().ambx();

        margins.SetFooterDistance(0);
        margins.SetGutter(0);
        margins.SetHeaderDistance(0);

        // A background shape is added only when the background colour does not match white.
        if (!ColorsMatch(BackgroundColor, System.Drawing.Color.White))
            FillBackground(p);

        // The section is appended, and its style sheet is kept for ClampToPage.
        Document.alqi().Add(p);
        PageStyleSettings = p.GetStyleSheet();
    }

    protected void RasterizePictures()
    {
        // Collects the picture tiles to rasterize and, in parallel, each tile's rotation snapped
        // to a multiple of 90 degrees; index k in angles matches index k in temp as collected.
        var temp = new BlockGroup();
        var angles = new System.Collections.Generic.List<int>();

        for (int k = 0; k < MiddleContainer.Count(); k++)
        {
            var el = MiddleContainer.GetItem(k) as BitmapTile;
            if (el == null)
                continue;

            int ang = 0;
            // Angles within 3 degrees of a quarter turn snap to it. Example: 88 becomes 90 and 358
            // becomes 0, while a tile at 45 is skipped.
            if (Math.Abs(el.Angle - 270) <= 3)
                ang = 270;
            else if (Math.Abs(el.Angle - 180) <= 3)
                ang = 180;
            else if (Math.Abs(el.Angle - 90) <= 3)
                ang = 90;
            else if (Math.Abs(el.Angle - 360) <= 3 || Math.Abs(el.Angle) <= 3)
                ang = 0;
            else
                continue;

            // In FullPage mode a tile counts only if its part inside the page covers at least 75%
            // of the page area. The loop stops at the first such tile. Example: 600 by 700 on a
            // 612 by 792 page gives about 0.87, so the tile is kept.
            if (Options.GetRasterMode() == RasterMode.FullPage)
            {
                var h = Math.Min(PageSize.Height, el.Top) - Math.Max(0, el.Bottom);
                var w = Math.Min(PageSize.Width, el.Right) - Math.Max(0, el.Left);
                if (w * h / (PageSize.Width * PageSize.Height) < 0.75f)
                    continue;

                temp.Add(el);
                angles.Add(ang);
                break;
            }

            temp.Add(el);
            angles.Add(ang);
        }

        if (temp.Count() == 0)
            return;

        temp.UpdateBounds();

        System.Drawing.Bitmap b = null;

        if (Options.GetRasterMode() == RasterMode.Combined)
        {
            // The bitmap uses the highest vertical resolution among the tiles, with points turned
            // into pixels as points / 72 * resolution. Example: 300 points at 150 gives 625
            // pixels. A zero size stops the method.
            int res = 0;
            foreach (BitmapTile el in temp.Items)
                res = Math.Max(res, (int)el.GetImage().VerticalResolution);

            int w = (int)(Math.Abs(temp.Width) / 72 * res);
            int h = (int)(Math.Abs(temp.Height) / 72 * res);

            if (w == 0 || h == 0)
                return;

            b = new System.Drawing.Bitmap(w, h, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            b.SetResolution(res, res);
            System.Drawing.Graphics gg = System.Drawing.Graphics.FromImage(b);
            gg.PageUnit = System.Drawing.GraphicsUnit.Point;
            gg.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighSpeed;
            gg.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;

            // After sorting, temp is reordered but angles is not, so each tile's angle is looked
            // up by the tile itself.
            var tile_angles = new System.Collections.Generic.Dictionary<Block, int>();
            for (int k = 0; k < temp.Count(); k++)
                tile_angles[temp.GetItem(k)] = angles[k];
            temp.Sort();

            for (int k = 0; k < temp.Count(); k++)
            {
                var el = temp.GetItem(k) as BitmapTile;

                var img = el.GetImage();

                int ang = tile_angles[el];
                if (ang != 0)
                {
                    var img_copy = new System.Drawing.Bitmap(img);
                    if (ang == 270)
                        img_copy.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone);
                    else if (ang == 180)
                        img_copy.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipNone);
                    else
                        img_copy.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);

                    img = img_copy;
                }

                // Tiles are placed relative to the group's left and top edges, and each is drawn
                // one unit larger to avoid gaps between them.
                gg.DrawImage(img, new System.Drawing.RectangleF(el.Left - temp.Left, temp.Top - el.Top, el.Width + 1, el.Height + 1));
            }
        }
        else
        {
            // Outside Combined mode only the first collected tile is used, rotated on a copy when
            // its angle is not 0.
            b = (temp.GetItem(0) as BitmapTile).GetImage() as System.Drawing.Bitmap;

            int ang = angles[0];
            if (ang != 0)
            {
                var img_copy = new System.Drawing.Bitmap(b);
                if (ang == 270)
                    img_copy.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone);
                else if (ang == 180)
                    img_copy.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipNone);
                else
                    img_copy.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);

                b = img_copy;
            }
        }

        var memstr = new System.IO.MemoryStream();
        b.Save(memstr, System.Drawing.Imaging.ImageFormat.Png);

        var img_src = PictureData.ParseFromMemory(memstr, SautinSoft.Document.Drawing.PictureFormat.Png);

        var arg_0 = new PictureEventArgs(img_src);
        // The handler may cancel or replace the PNG data. Cancelling, or returning no data, leaves
        // the tiles untouched.
        Options.OnPictureFound(Document, arg_0);
        if (arg_0.Cancel || arg_0.GetData() == null || arg_0.GetData().Length == 0)
            return;

        var gs = new PageSource(arg_0.GetData());

        var options = new RenderOptions();
        options.SetHandlePictures(false);
        // The returned data is read as a page and laid out by a nested builder and painter, both
        // with picture handling turned off.
        var pdf = new LayoutBuilder(Document, options);

        var painter_options = new RenderOptions();
        painter_options.SetHandlePictures(false);
        var painter = new LayerPainter(pdf, null, painter_options);
        painter.BeginPage();

        pdf.Bounds = gs.GetBounds(1);
        pdf.PageBounds = gs.GetPageBounds(1);
        pdf.PageSize = gs.GetPageSize(1);
        pdf.Rotation = gs.GetRotation(1);
        pdf.Initialize();

        painter.Prepare();
        var gctm = gs.GetHost(1);
        var mat = gctm.GetDictionary(ColorTables.gdf);
        var it = painter.GetTarget();
        // The nested page is scaled to the tiles' bounds and moved to their left and bottom edges.
        // Example: a temp width of 300 on a 600-wide page gives scale_w 0.5.
        var scale_w = temp.Width / pdf.PageSize.Width;
        var scale_h = temp.Height / pdf.PageSize.Height;
        it.Transform = it.Transform.Multiply(new AffineMatrix(scale_w, 0, 0, scale_h, temp.Left, temp.Bottom));
        it.Path.AddRectangle(pdf.PageBounds);
        it.Path.Flatten();
        it.Path.Transform(it.GetFlattenMatrix());

        painter.Render(LayerFactory.GetPage(gs, 1), mat);

        // The tiles are replaced by the nested result only if it produced content; otherwise they
        // stay in MiddleContainer.
        if (pdf.MainArea.Count() == 0)
            return;

        MainArea.AddAll(pdf.MainArea);
        MiddleContainer.RemoveItems(temp.Items);
    }
}
