/*
 * Turns laid-out page content into document elements: gradient fills become bitmap tiles placed on
 * the page, and lines of positioned glyphs become paragraphs whose inline runs are written through
 * a LineWriter. RenderFillToBitmap draws a linear or radial gradient into a 200-dpi mask cropped
 * to the path's bounds, places it by the page's Rotation, numbers it from NextId and adds it to
 * MiddleContainer. EmitLine sets a paragraph's indents, alignment and line spacing from a
 * BoxSegment, then walks each line's glyphs: glyphs of a cell go to BuildTextRun, and gaps go to
 * EmitSegmentRun as runs of spaces or, when tab stops are allowed, to EmitFragment, which adds or
 * reuses tab stops recorded in a dictionary shared by all lines of the block. Options.xjj()
 * switches on per-character spacing and scaling, whose remainders pass through a per-line ksum.
 * AppendSegments greedily fills a given width with empty blocks of decreasing size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;


internal partial class LayoutBuilder : IItemSink {

    /// <summary>
    /// Renders a gradient fill of a path into a bitmap and adds it to the page.
    /// </summary>
    /// <param name="target">The export target.</param>
    /// <param name="fill">The gradient fill.</param>
    /// <param name="path">The graphics path to be filled.</param>
    /// <param name="transform">The transform matrix of the context.</param>
    private void RenderFillToBitmap(ExportTarget target, FillElement fill, System.Drawing.Drawing2D.GraphicsPath path, System.Drawing.Drawing2D.Matrix transform)
    {
        // The mask stays null when the fill is neither linear nor radial, so the placement step at
        // the end adds nothing; bounds is declared out here because that step needs it.
        System.Drawing.Bitmap mask = null;
        RectangleF bounds = RectangleF.Empty;
        if (fill is LinearFillElement)
        {
            var shading = fill as LinearFillElement;

            //get the boundary of the path to crop
            bounds = path.GetBounds();
            var width = Math.Abs(bounds.Width);
            var height = Math.Abs(bounds.Height);

            //get the mask
            const int resolution = 200;
            const int preResolution = 72;
            // Mask size in pixels: path size in points scaled from 72 to 200 per inch, e.g. a path
            // 144 points wide gives 144 / 72 * 200 = 400 pixels.
            int maskWidth = (int)(width / preResolution * resolution);
            int maskHeight = (int)(height / preResolution * resolution);

            // The int cast truncates, so a path thinner than 0.36 points in either direction gives
            // a zero dimension; returning here also avoids constructing a zero-sized Bitmap, which
            // throws.
            if (maskWidth == 0 || maskHeight == 0)
            {
                //nothing to paint
                return;
            }
            mask = new Bitmap(maskWidth, maskHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            // With the bitmap at 200 dpi and PageUnit set to Point below, one drawing unit is one
            // point, so point coordinates relative to the bounds fill the bitmap exactly.
            mask.SetResolution(resolution, resolution);
            using (Graphics maskGraphics = Graphics.FromImage(mask))
            {
                maskGraphics.PageUnit = GraphicsUnit.Point;
                maskGraphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighSpeed;
                maskGraphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
                var maskMatrix = new System.Drawing.Drawing2D.Matrix();
                maskMatrix.Translate(-bounds.Left, -bounds.Top); //translate to top left, or normalize
                // The caller's path is left alone; the copy is moved so the bounds' top-left
                // corner sits at the origin, and it is transformed before the two Multiply calls
                // so the path gets only the translation.
                var newPath = new System.Drawing.Drawing2D.GraphicsPath();
                newPath.AddPath(path, false);
                newPath.Transform(maskMatrix);
                // Matrix.Multiply prepends by default, so after both calls a point is mapped by
                // transform first, then by the shading's matrix, then by the translation; the
                // gradient points and clip rectangle go through all three.
                maskMatrix.Multiply(shading.hfv()); //apply the matrix of the shading
                maskMatrix.Multiply(transform); //apply the transform matrix

                // Indices 0 and 1 of obv are taken as the start point, 2 and 3 as the end point.
                var start = new PointF((float)shading.obv[0], (float)shading.obv[1]);
                var end = new PointF((float)shading.obv[2], (float)shading.obv[3]);
                var pts = new PointF[] { start, end };
                maskMatrix.TransformPoints(pts);
                start = pts[0];
                end = pts[1];
                //gradient vector: start to end
                float maxLen = Math.Max(width, height);
                float len = (float)Math.Sqrt(
                    (end.X - start.X) * (end.X - start.X) + (end.Y - start.Y) * (end.Y - start.Y));
                var newLen = maxLen;
                // The gradient axis is lengthened by maxLen past each end along its direction so
                // the brush covers the whole mask; e.g. start (0,0), end (10,0) and a 100 by 50
                // path give maxLen 100, len 10, newStart (-100,0) and newEnd (110,0).
                var newStart = new PointF(start.X - newLen * (end.X - start.X) / len, start.Y - newLen * (end.Y - start.Y) / len);
                var newEnd = new PointF(end.X + newLen * (end.X - start.X) / len, end.Y + newLen * (end.Y - start.Y) / len);
                var brush = new System.Drawing.Drawing2D.LinearGradientBrush(
                       newStart, newEnd, Color.Empty, Color.Empty);
                // InterpolationColors replaces the Color.Empty pair given to the constructor; obz
                // gets the ratio maxLen / len for both ends (10 in the example above), matching
                // how far the axis was stretched.
                brush.InterpolationColors = shading.obz(1000, maxLen / len, maxLen / len);

                //path in WinForm's coordinate space
                maskGraphics.TranslateTransform(0, bounds.Height);
                maskGraphics.ScaleTransform(1, -1);

                //build the clip path from original ctm
                System.Drawing.Drawing2D.GraphicsPath clipPath = new System.Drawing.Drawing2D.GraphicsPath();
                // A clip rectangle from the shading goes through the same full maskMatrix as the
                // gradient points; without one the clip is the whole mask area.
                if (shading.klx != RectangleF.Empty)
                {
                    clipPath.AddRectangle(shading.klx);
                    clipPath.Transform(maskMatrix);
                }
                else
                {
                    clipPath.AddRectangle(new RectangleF(0, 0, width, height));
                }
                // The clip is set before FillPath, so any painting of newPath outside the region
                // is discarded.
                var rgn = new Region(clipPath);
                maskGraphics.Clip = rgn;
                maskGraphics.FillPath(brush, newPath);
            }
        }
        else if (fill is RadialFillElement)
        {
			var shading = fill as RadialFillElement;

            // Same cropping, mask sizing and zero-size exit as the linear branch.
            bounds = path.GetBounds();
            var width = Math.Abs(bounds.Width);
            var height = Math.Abs(bounds.Height);

            //get the mask
            const int resolution = 200;
            const int preResolution = 72;
            int maskWidth = (int)(width / preResolution * resolution);
            int maskHeight = (int)(height / preResolution * resolution);

            if (maskWidth == 0 || maskHeight == 0)
            {
                //nothing to paint
                return;
            }
            mask = new Bitmap(maskWidth, maskHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            mask.SetResolution(resolution, resolution);
            using (Graphics maskGraphics = Graphics.FromImage(mask))
            {
                maskGraphics.PageUnit = GraphicsUnit.Point;
                maskGraphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighSpeed;
                maskGraphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
                var maskMatrix = new System.Drawing.Drawing2D.Matrix();
                maskMatrix.Translate(-bounds.Left, -bounds.Top); //translate to top left, or normalize
                var newPath = new System.Drawing.Drawing2D.GraphicsPath();
                newPath.AddPath(path, false);
                newPath.Transform(maskMatrix);
                maskMatrix.Multiply(shading.hfv()); //apply the matrix of the shading
                maskMatrix.Multiply(transform); //apply the transform matrix

                // Indices 0 and 1 of sjb are used as the centre; index 2 and index 5 as the two
                // radii.
                PointF[] pts = new PointF[] { new PointF((float)shading.sjb[0], (float)shading.sjb[1]) }; //the center point
                maskMatrix.TransformPoints(pts);
                var center = pts[0];
                pts = new PointF[] { new PointF((float)shading.sjb[2], (float)0), new PointF((float)shading.sjb[5], 0) }; //the rx and ry
                // TransformVectors ignores the translation part, so the radii get only scaling,
                // rotation and skew; each radius is then the length of its mapped vector, e.g. a
                // uniform scale of 2 turns a radius of 5 into 10.
                maskMatrix.TransformVectors(pts);
                var rx = (float)Math.Sqrt(pts[0].X * pts[0].X + pts[0].Y * pts[0].Y);
                var ry = (float)Math.Sqrt(pts[1].X * pts[1].X + pts[1].Y * pts[1].Y);
                var rMax = Math.Max(rx, ry);
                var rMin = Math.Min(rx, ry);
                // sx is the difference between the two radii; sjf gets rMin / sx, e.g. rx 10 and
                // ry 30 give 10 / 20 = 0.5.
                var sx = Math.Abs(ry - rx);

                var newGp = new System.Drawing.Drawing2D.GraphicsPath();
                // The brush's boundary is a circle of the larger radius around the centre, so the
                // path gradient reaches as far as the wider of the two radii.
                newGp.AddEllipse(center.X - rMax, center.Y - rMax, rMax * 2, rMax * 2);
                System.Drawing.Drawing2D.PathGradientBrush brush = new System.Drawing.Drawing2D.PathGradientBrush(newGp);

                Color bgColor;
                brush.InterpolationColors = shading.sjf(1000, rMin / sx, out bgColor);

                //path in WinForm's coordinate space
                maskGraphics.TranslateTransform(0, bounds.Height);
                maskGraphics.ScaleTransform(1, -1);

                //build the clip path from original ctm
                System.Drawing.Drawing2D.GraphicsPath clipPath = new System.Drawing.Drawing2D.GraphicsPath();
                if (shading.klx != RectangleF.Empty)
                {
                    clipPath.AddRectangle(shading.klx);
                    clipPath.Transform(maskMatrix);

                }
                else
                {
                    clipPath.AddRectangle(new RectangleF(0, 0, width, height));
                }
                var rgn = new Region(clipPath);
                maskGraphics.Clip = rgn;
                // A background colour from sjf is painted only outside the inner circle of radius
                // rMin, on a cloned region so rgn stays whole and can be restored; otherwise a
                // non-empty klw fills the whole path. Either solid fill comes before the gradient,
                // which SourceOver then draws on top.
                if (!bgColor.IsEmpty)
                {
                    var clipPath2 = new System.Drawing.Drawing2D.GraphicsPath();
                    clipPath2.AddEllipse(new RectangleF(center.X - rMin, center.Y - rMin, rMin * 2, rMin * 2));
                    var rgn2 = rgn.Clone();
                    rgn2.Exclude(clipPath2);
                    maskGraphics.Clip = rgn2;
                    maskGraphics.FillPath(new SolidBrush(bgColor), newPath);
                    maskGraphics.Clip = rgn;
                }
                else if (!shading.klw.IsEmpty)
                {
                    maskGraphics.FillPath(new SolidBrush(shading.klw), newPath);
                }
                maskGraphics.FillPath(brush, newPath);
            }
        }

        // Only reached with a painted mask; the tile's rectangle is in page-relative coordinates
        // with a negative height, and the bitmap is turned to match the page's Rotation.
        if (mask != null)
        {
            var svgImg = new BitmapTile(mask);
            var degree = Rotation; //rotation degree
            switch (degree)
            {
                case 90:
                    // For 90 degrees the width and height swap to fit the turned bitmap; with
                    // PageBounds (0,0,600,800) and bounds (100,200,50,30) this gives
                    // (200,500,30,-50).
                    svgImg.SetBounds(new RectangleF(bounds.Y - PageBounds.Y, PageBounds.Width - (bounds.X - PageBounds.X), bounds.Height, -bounds.Width));
                    svgImg.GetImage().RotateFlip(RotateFlipType.Rotate90FlipNone);
                    break;
                case 180:
                    // Same example at 180 degrees: (600 - 100 - 50, 800 - 200, 50, -30) =
                    // (450,600,50,-30).
                    svgImg.SetBounds(new RectangleF(PageBounds.Width - bounds.X - bounds.Width + PageBounds.X, PageBounds.Height - bounds.Y + PageBounds.Y, bounds.Width, -bounds.Height)); ;
                    svgImg.GetImage().RotateFlip(RotateFlipType.Rotate180FlipNone);
                    break;
                case 270:
                    // Same example at 270 degrees: (800 - 230, 100 + 50, 30, -50) =
                    // (570,150,30,-50).
                    svgImg.SetBounds(new RectangleF(PageBounds.Height - bounds.Bottom + PageBounds.Y, bounds.X + bounds.Width - PageBounds.X, bounds.Height, -bounds.Width)); ;
                    svgImg.GetImage().RotateFlip(RotateFlipType.Rotate270FlipNone);
                    break;
                default:
                    // Any other Rotation value keeps the bitmap as drawn; the example gives
                    // (100,230,50,-30), the y taken from the bounds' bottom edge.
                    svgImg.SetBounds(new RectangleF(bounds.Left - PageBounds.X, bounds.Bottom - PageBounds.Y, bounds.Width, -bounds.Height)); //y is reversed
                    break;
            }
            // NextId is read and then incremented, so each later tile gets a higher Order than
            // this one.
            svgImg.Order = NextId++; //use sequential ids
            MiddleContainer.Add(svgImg);
        }
        return;
    }

    /// <summary>
    /// Appends blocks of decreasing width until the given width is used up.
    /// </summary>
    /// <param name="items">End item list. Last item may be a text block whose format is reused.</param>
    /// <param name="width">Width to fill; receives the remainder.</param>
    /// <param name="maxWidth">Largest block width.</param>
    /// <param name="minWidth">Smallest block width.</param>
    /// <param name="addBlock">Whether a block may be added for the remainder.</param>
    /// <returns>The number of blocks added.</returns>
    protected int AppendSegments(GroupList items, ref double width, int maxWidth, int minWidth, bool addBlock)
    {
        // With no trailing ElementGroup, all four font-name fields ilv, ilx, ily and ilw take
        // SystemFontCatalog.DefaultFamilyName; otherwise the last block's formatting from imv() is
        // reused with ilu, imc, ilr and imq reset.
        var last = items.LastOrDefault() as ElementGroup;
        CharacterFormatting typo;
        if (last == null)
        {
            typo = new CharacterFormatting();
            typo.ilv = SystemFontCatalog.DefaultFamilyName;
            typo.ilx = typo.ilv;
            typo.ily = typo.ilv;
            typo.ilw = typo.ilv;
        }
        else
        {
            typo = last.akfz().GetFormatting().imv();
            typo.ilu = Color2.Empty;
            typo.imc = false;
            typo.ilr = false;
            typo.imq = FontHint.None;
        }
        var box = new BorderInfo();
        int result = 0;
        ElementGroup tb = null;

        // Greedy fill from maxWidth down to minWidth, adding as many blocks of each size as fit;
        // e.g. width 47, maxWidth 20, minWidth 5 adds two 20s, finds no fit from 19 to 8, adds one
        // 7, and returns 3 with width 0.
        int curW = maxWidth;
        while (curW >= minWidth)
        {
            while (width >= curW)
            {
                tb = new ElementGroup(this.Document);
                items.Add(tb);
                box.LineSpacingRule = Alignment.Exact;
                // Each block's exact line spacing and imj both equal the current size, so one
                // block takes exactly curW of the width being used up.
                box.LineSpacing = curW;
                box.SpaceBefore = 0;
                box.SpaceAfter = 0;
                tb.GetParagraphFormat().snp(box.zkj());
                typo.imj = curW;
                tb.akfz().SetFormatting(typo.imv());
                result++;
                width -= curW;
            }
            curW--;
        }
        // A remainder under 0.05 is left in width untouched; a larger one becomes a new block only
        // when the loop added none and addBlock is set, or else the SpaceBefore of the last block
        // added.
        if (width >= 0.05)
        {
            // tb is null when the loop added nothing, i.e. width started below minWidth or
            // minWidth exceeds maxWidth.
            if (tb == null)
            {
                if (addBlock)
                {
                    //add a new block
                    tb = new ElementGroup(this.Document);
                    items.Add(tb);
                    typo.imj = Math.Max(1, MathHelper.tvo(width));
                    tb.akfz().SetFormatting(typo.imv());
                    box.LineSpacingRule = Alignment.Exact;
                    double rest = 0;
                    // What tvo leaves in rest is handed back through width, so the caller sees the
                    // part still unused.
                    box.LineSpacing = MathHelper.tvo(20, width, ref rest);
                    width = rest;
                    box.SpaceBefore = 0;
                    box.SpaceAfter = 0;
                    tb.GetParagraphFormat().snp(box.zkj());
                    result++;
                }
            }
            else
            {
                double rest = 0;
                // box still holds the Exact rule and the last curW from the loop, so the last
                // block keeps its line spacing and only SpaceBefore changes.
                box.SpaceBefore = MathHelper.tvo(20, width, ref rest);
                width = rest;
                box.SpaceAfter = 0;
                tb.GetParagraphFormat().snp(box.zkj());
            }
        }
        return result;
    }

    /// <summary>
    /// Writes a gap of width w as space characters of width curW. With Options.xjj(), more than
    /// three fitting spaces are written at iml 0 and w keeps only w mod curW; any rest is one more
    /// character whose iml comes from w - curW, negative when w is under curW. E.g. curW 5: w 27
    /// gives 5 characters plus one for -3; w 25 gives 5 and nothing more; w 12 gives n 2, not over
    /// 3, so one character for 7. Otherwise n characters, or one when w is positive but under curW.
    /// w of zero or less writes nothing.
    /// </summary>
    private void EmitSegmentRun(LineWriter teh, CharacterFormatting pa, float curW, float w, ref double ksum)
    {
        int n = (int)(w / curW);
        if (Options.xjj())
        {
            if (n > 3)
            {
                pa.iml = 0;
                teh.tln(n, pa);
                w %= curW;
            }
            if (w > 0)
            {
                pa.iml = MathHelper.tvo(20, w - curW, ref ksum);
                teh.tln(1, pa);
            }
        }
        else //using 1(or n) chars to keep original space, else add ks 
        {
            if (w > 0)
            {
                if (n > 0)
                    teh.tln(n, pa);
                else
                    teh.tln(1, pa);
            }
        }
    }

    /// <summary>
    /// Emits the space between two positions, using tab stops where the space is wide enough.
    /// </summary>
    /// <param name="teh">The line writer.</param>
    /// <param name="tek">The paragraph format that holds the tab stops.</param>
    /// <param name="pa">The character format.</param>
    /// <param name="pe">The block the line belongs to.</param>
    /// <param name="block">The box segment.</param>
    /// <param name="line">The current line.</param>
    /// <param name="positions">Tab stop positions in use.</param>
    /// <param name="curW">Width of a space character.</param>
    /// <param name="sx">Start position.</param>
    /// <param name="width">End position.</param>
    /// <param name="isStart">Whether this is the first line.</param>
    /// <param name="ksum">Receives the spacing remainder.</param>
    private void EmitFragment(LineWriter teh, CharacterFormat2 tek, CharacterFormatting pa, Block pe, BoxSegment block, LayoutWord line, Dictionary<Breakpoint, double> positions, float curW, float sx, float width, bool isStart, ref double ksum)
    {
        // Lines after the first start further in, by the distance from the block's text edge to
        // the line's left edge.
        if (!isStart)
        {
            sx += line.Left - block.TextLeft; //add the space before
        }

        float space;
        while (true)
        {
            space = width - sx;
            // Gaps of 10 or less, or with fewer than four space widths, are written as spaces;
            // e.g. curW 3 and space 11 gives 3, so spaces. A first line starting left of TextLeft
            // with its end at or past it first tabs to TextLeft, then the check repeats.
            if (!(space > 10 && (int)(space / curW) > 3))
            {
                this.EmitSegmentRun(teh, pa, curW, space, ref ksum);
                return;
            }
            //first, move to the start of the block
            if (!(isStart && sx < block.TextLeft && width >= block.TextLeft))
            {
                break;
            }
            teh.tln(BreakKind2.Tab, pa);
            sx = block.TextLeft;
        }

        //second, use a tab stop at the end position
        double y = MathHelper.tvo(20, sx - pe.Left);
        double y2 = MathHelper.tvo(20, width - pe.Left);
        var keys = tek.ajmm().nxm();
        // The first tab stop at or after the start decides: an end before the start recorded for
        // that stop adds a new left stop at the end; a stop more than 1 away from the end falls
        // back to spaces; otherwise the stop is reused and keeps the smaller recorded start.
        foreach (var key in keys)
        {
            if (key.GetPosition() >= y)
            {
                // Every stop at or beyond y must be present in positions; each stop added in this
                // method is recorded there at once, and positions lives for a whole block, so
                // later lines reuse earlier stops.
                var val = positions[key];
                if (y2 < val)
                {
                    var newPos = new Breakpoint(y2, BreakKind.Left);
                    tek.ajmm().nxl(newPos);
                    positions[newPos] = y;
                }
                else if (Math.Abs(y2 - key.GetPosition()) > 1)
                {
                    this.EmitSegmentRun(teh, pa, curW, space, ref ksum);
                    return;
                }
                else
                {
                    positions[key] = Math.Min(val, y);
                }
                teh.tln(BreakKind2.Tab, pa);
                // After a tab ksum is zeroed, so no spacing remainder carries past the tab.
                ksum = 0;//set 0 to let ks not added
                return;
            }
        }
        // No stop lies at or beyond the start, so a new left stop at the end position is added and
        // recorded with its start.
        var p = new Breakpoint(y2, BreakKind.Left);
        tek.ajmm().nxl(p);
        positions[p] = y;
        teh.tln(BreakKind2.Tab, pa);
        ksum = 0;//set 0 to let ks not added
    }

    /// <summary>
    /// Get char-by-char text ops of the glyphs that share the cell of the glyph at <paramref name="j"/>.
    /// </summary>
    /// <param name="thy">The line.</param>
    /// <param name="j">Index of the first glyph; receives the index after the last one.</param>
    /// <returns>The element holding the ops.</returns>
    private Comment BuildTextRun(LayoutWord thy, ref int j)
    {
        // All consecutive glyphs sharing this glyph's cell go into one Comment labelled with the
        // cell's label; on return j is the first glyph of another cell or Count, so a caller in a
        // for loop must step back by one.
        var cell = (thy.GetItem(j) as Glyph).Cell;
        var mop = new Comment(this.Document, cell.label);
        var typo = new CharacterFormatting();

        var teh = new LineWriter(Document, mop.aiot(), Options.xjj());
        double ksum = 0;

        // Each glyph is re-cast with as, so every item from j on must be a Glyph, else Cell is
        // read through null.
        for (; j < thy.Count() && (thy.GetItem(j) as Glyph).Cell == cell; j++)
        {
            var item = thy.GetItem(j) as Glyph;
            FontMetrics font = item.Font.GetProgram();
            if (item.IsBold) //simulated bold
            {
                // A glyph marked bold looks up a bold face of the same family; when adbc returns
                // null the original font stays.
                var font2 = DocumentModel.adoc().adbc(font.FamilyName(), true, font.IsItalic(), false, false, null);
                font = font2 ?? font;
            }
            //update font, for different letters may have different fonts
            typo.ilv = font.FamilyName();
            typo.ilx = font.FamilyName();
            typo.ily = font.FamilyName();
            typo.ilw = font.FamilyName();
            typo.imj = Math.Max(1, item.FontSize);
            typo.ilr = font.IsBold();
            typo.imc = font.IsItalic();
            typo.imq = item.Hint;
            typo.imm = item.Strikeout;
            typo.ilu = new Color2(item.TextColor.ToArgb());
            typo.img = item.IsShadowed;
            // imf is the glyph's baseline offset from the line's baseline, passed through tvo with
            // factor 2.
            typo.imf = MathHelper.tvo(2, item.Baseline - thy.BaselineY);
            typo.imi = 100; //Horizontal Scaling
            typo.iml = 0;

            var bcW = item.Font.ScaleWidth(item.FontSize);
            var curW = item.Font.ScaleAltWidth(item.FontSize);
            float sx = 0, ex = 0;
            // A space absorbs following spaces of identical font, size, hint, strikeout, colour
            // and baseline, plus a gap to the next glyph of at most bcW; a wider gap is kept in sx
            // and ex and written separately. E.g. a space spanning 100 to 104 with bcW 4: a next
            // glyph at 106 gives a 6-wide run, one at 115 gives a 4-wide run plus an 11-wide gap.
            if (item.IsSpace())
            {
                j++;
                var wstr = item.Right;
                for (; j < thy.Count(); j++)
                {
                    var next = thy.GetItem(j) as Glyph;
                    if (next.Left > wstr)
                    {
                        if (next.Left - wstr <= bcW)
                            wstr = next.Left;
                        else
                        {
                            sx = wstr;
                            ex = next.Left;
                        }
                        break;
                    }
                    else if (next.IsSpace() && next.Font == item.Font && next.FontSize == item.FontSize
                        && next.Hint == item.Hint && next.Strikeout == item.Strikeout && next.TextColor == item.TextColor
                        && next.Baseline == item.Baseline)
                    {
                        wstr = next.Right;
                        continue;
                    }
                    else
                        break;
                }

                this.EmitSegmentRun(teh, typo, bcW, wstr - item.Left, ref ksum);

                // The inner loop stops on the first glyph it did not take; stepping back lets the
                // outer j++ land on it, or on Count when the line ran out.
                j--;
            }
            else //common text
            {
                if (j < thy.Count() - 1)
                {
                    var next = (Glyph)thy.GetItem(j + 1);
                    var shift = next.Left - item.Right;
                    // A positive gap to the next glyph is written as spaces when it is at least
                    // 0.8 of curW, or when a leading or trailing space flag is set and the next
                    // glyph is not a space; e.g. curW 5: a gap of 4 counts, a gap of 3 without
                    // flags goes into iml when Options.xjj() holds.
                    if (shift > 0 && (shift >= curW * 0.8 || (next.HasLeadingSpace || item.HasTrailingSpace) && !next.IsSpace()))
                    {
                        sx = item.Right;
                        ex = next.Left;
                    }
                    else if (Options.xjj())
                    {
                        typo.iml = MathHelper.tvo(20, shift, ref ksum);
                    }
                }

                //justified support: scale the character to its width
                var charSpace = 0.0;
                if (Options.xjj())
                {
                    // The glyph's drawn width is compared with its font width (GetCharacterWidth /
                    // 1000 * FontSize); within 20 percent the rounded ratio becomes imi and
                    // charSpace takes the rest. E.g. natural 10: Width 11 gives imi 110 and a rest
                    // of 0; Width 15 gives n 150, so imi stays 100 and charSpace takes 5.
                    var fls = item.Width;
                    var width = font.GetCharacterWidth(item.CodePoint) / 1000.0 * item.FontSize;
                    if (width != 0)
                    {
                        var n = fls / width * 100;
                        if (Math.Abs(100 - n) < 20)
                        {
                            var m = (int)Math.Round(n);
                            typo.imi = m;
                            charSpace = MathHelper.tvo(20, fls - width * m / 100, ref ksum);
                        }
                        else
                        {
                            charSpace = MathHelper.tvo(20, fls - width, ref ksum);
                        }
                    }
                }

                // Code points above the basic plane are written as two UTF-16 chars, each with the
                // same formatting and charSpace.
                if (item.IsSurrogate())
                {
                    //map surrogate pair
                    var arr = CodePointConverter.ToChars(item.CodePoint);
                    teh.tln(arr[0], typo, charSpace);
                    teh.tln(arr[1], typo, charSpace);
                }
                else //common character text
                {
                    teh.tln((char)item.CodePoint, typo, charSpace);
                }
            }

            // Gap runs drop hint, italic, bold, shadow, iml and scaling, but keep font, size,
            // colour and strikeout, so an underlined or struck span stays continuous across the
            // gap.
            if (sx != ex)
            {
                typo.imq = FontHint.None;
                typo.imc = false;
                typo.ilr = false;
                typo.img = false;
                typo.iml = 0;
                typo.imi = 100;
                this.EmitSegmentRun(teh, typo, bcW, ex - sx, ref ksum);
            }
        }
        // tlo is called once after all glyphs, and tln() only when Options.xjj() holds; EmitLine
        // ends its writer the same way.
        teh.tlo();

        if (Options.xjj())
        {
            teh.tln();
        }

        //return the ops
        return mop;
    }

    /// <summary>
    /// Fills watchLater from one BoxSegment: first its paragraph format from the alignment, indents
    /// relative to pe and line spacing, then each line's glyphs as inline runs. ks enables tab
    /// stops for gaps, and only for left or justified blocks.
    /// </summary>
    protected void EmitLine(ElementGroup watchLater, Block pe, BoxSegment block, bool ks)
    {
        CharacterFormatting typo = new CharacterFormatting();
        Glyph item;
        bool useKs = false;
        var box = watchLater.GetParagraphFormat().snp().zkj();
        box.FirstLineIndent = 0;
        box.WidowControl = false;
        switch (block.Alignment)
        {
            case BoxSegment.SpanKind.Left:
            case BoxSegment.SpanKind.Justified:
                // The first-line indent is relative to the other lines, so it is negative when the
                // first line starts left of TextLeft.
                box.FirstLineIndent = MathHelper.tvo(20, block.Indent - block.TextLeft);
                useKs = ks; //honor incomming setting
                box.LeftIndent = MathHelper.tvo(20, block.TextLeft - pe.Left);
                // A single-line block gets RightIndent -1 and keeps its Alignment; justified
                // blocks take one unit less of right indent than left-aligned ones.
                if (block.Items.Count == 1)
                {
                    box.RightIndent = -1;
                }
                else
                {
                    if (block.Alignment == BoxSegment.SpanKind.Left)
                    {
                        box.RightIndent = MathHelper.tvo(20, pe.Right - block.TextRight);
                        box.Alignment = Alignment3.Left;
                    }
                    else
                    {
                        box.RightIndent = MathHelper.tvo(20, pe.Right - block.TextRight - 1);
                        box.Alignment = Alignment3.Justify;
                    }
                }
                break;
            case BoxSegment.SpanKind.Right:
                box.LeftIndent = MathHelper.tvo(20, block.TextLeft - pe.Left);
                box.RightIndent = MathHelper.tvo(20, pe.Right - block.TextRight);
                box.Alignment = Alignment3.Right;
                break;
            case BoxSegment.SpanKind.Center:
                box.LeftIndent = MathHelper.tvo(20, block.TextLeft - pe.Left);
                box.RightIndent = MathHelper.tvo(20, pe.Right - block.TextRight);
                box.Alignment = Alignment3.Center;
                break;
        }
        // Positive spacing becomes AtLeast through tvo with factor 240; zero or negative becomes
        // Exact from the absolute value with factor 20, e.g. -14 gives Exact tvo(20, 14).
        if (block.LineSpacing > 0)
        {
            box.LineSpacingRule = Alignment.AtLeast;
            box.LineSpacing = MathHelper.tvo(240, block.LineSpacing);
        }
        else
        {
            box.LineSpacingRule = Alignment.Exact;
            box.LineSpacing = MathHelper.tvo(20, Math.Abs(block.LineSpacing));
        }
        // The format is stored before any run is written, since EmitFragment reads and adds tab
        // stops on watchLater's paragraph format.
        watchLater.GetParagraphFormat().snp(box);

        typo = new CharacterFormatting();

        var teh = new LineWriter(Document, watchLater.GetInlines(), Options.xjj());

        //initial space sum positions
        Dictionary<Breakpoint, double> positions = null;
        // positions exists only when tab stops are used; otherwise it stays null and EmitFragment
        // is never called.
        if (useKs)
        {
            positions = new Dictionary<Breakpoint, double>();
        }
        //for every line
        for (int j = 0; j < block.Items.Count; j++)
        {
            var bh = block.Items[j] as LayoutWord;
            //for every item
            double ksum = 0;
            for (var i = 0; i < bh.Items.Count; i++)
            {
                item = bh.GetItem(i) as Glyph;
                if (item.Cell != null)
                {
                    // BuildTextRun consumes every glyph of the cell and leaves i on the first
                    // glyph after them; the decrement undoes the loop's own i++.
                    teh.tln(this.BuildTextRun(bh, ref i));
                    i--;
                    continue;
                }
                var font = item.Font.GetProgram();
                if (item.IsBold)
                {
                    var font2 = DocumentModel.adoc().adbc(font.FamilyName(), true, font.IsItalic(), false, false, null);
                    font = font2 ?? font;
                }
                //update font, for different letters may have different fonts
                typo.ilv = font.FamilyName(); ;
                typo.ilx = font.FamilyName(); ;
                typo.ily = font.FamilyName(); ;
                typo.ilw = font.FamilyName(); ;
                typo.imj = Math.Max(1, item.FontSize);
                typo.ilr = font.IsBold();
                typo.imc = font.IsItalic();
                typo.imq = item.Hint;
                typo.imm = item.Strikeout;
                typo.ilu = new Color2(item.TextColor.ToArgb());
                typo.img = item.IsShadowed;
                typo.imf = MathHelper.tvo(2, item.Baseline - bh.BaselineY);
                typo.imi = 100; //Horizontal Scaling
                typo.iml = 0;

                var bcW = item.Font.ScaleWidth(item.FontSize); 
                var curW = item.Font.ScaleAltWidth(item.FontSize); //space w
                float sx = 0, ex = 0;
                if (item.IsSpace())
                {
                    i++;
                    var wstr = item.Right;
                    for (; i < bh.Items.Count; i++)
                    {
                        var next = bh.Items[i] as Glyph;
                        if (next.Left > wstr)
                        {
                            if (next.Left - wstr <= bcW)
                                wstr = next.Left;
                            else
                            {
                                sx = wstr;
                                ex = next.Left;
                            }
                            break;
                        }
                        else if (next.IsSpace() && next.Font == item.Font && next.FontSize == item.FontSize
                            && next.Hint == item.Hint && next.Strikeout == item.Strikeout && next.TextColor == item.TextColor
                            && next.Baseline == item.Baseline)
                        {
                            wstr = next.Right;
                            continue;
                        }
                        else
                            break;
                    }

                    if (useKs)
                    {
                        // j == 0 marks the block's first line, the only one EmitFragment may tab
                        // to the block's text edge on.
                        this.EmitFragment(teh, watchLater.GetParagraphFormat(), typo, pe, block, bh, positions, bcW, item.Left, wstr, j == 0, ref ksum);
                    }
                    else
                    {
                        this.EmitSegmentRun(teh, typo, bcW, wstr - item.Left, ref ksum);
                    }

                    i--;
                }
                else //normal cases
                {
                    if (i < bh.Count() - 1)
                    {
                        var next = (Glyph)bh.GetItem(i + 1);
                        var shift = next.Left - item.Right;
                        if (shift > 0 && (shift >= curW * 0.8 || (next.HasLeadingSpace || item.HasTrailingSpace) && !next.IsSpace()))
                        {
                            sx = item.Right;
                            ex = next.Left;
                        }
                        else if (Options.xjj())
                        {
                            typo.iml = MathHelper.tvo(20, shift, ref ksum);
                        }
                    }

                    //justified support: scale the character to its width
                    double charSpace = 0;
                    if (Options.xjj())
                    {
                        var fls = item.Width;
                        // Unlike BuildTextRun, the natural width here includes
                        // item.HorizontalScale, and imi is that scale times n.
                        var curW2 = font.GetCharacterWidth(item.CodePoint) / 1000.0 * item.FontSize * item.HorizontalScale;
                        if (curW2 != 0)
                        {
                            var n = fls / curW2 * 100;
                            if (Math.Abs(100 - n) < 20)
                            {
                                var m = (int)Math.Round(n);
                                typo.imi = (int)(item.HorizontalScale * n);
                                charSpace = MathHelper.tvo(20, fls - curW2 * m / 100, ref ksum);
                            }
                            else
                            {
                                charSpace = MathHelper.tvo(20, fls - curW2, ref ksum);
                            }
                        }
                    }

                    if (item.IsSurrogate())
                    {
                        //map surrogate pair
                        var arr = CodePointConverter.ToChars(item.CodePoint);
                        teh.tln(arr[0], typo, charSpace);
                        teh.tln(arr[1], typo, charSpace);
                    }
                    else //common character text
                    {
                        teh.tln((char)item.CodePoint, typo, charSpace);
                    }
                }

                if (sx != ex)
                {
                    typo.imq = FontHint.None;
                    typo.imc = false;
                    typo.ilr = false;
                    typo.img = false;
                    typo.iml = 0;
                    typo.imi = 100;
                    if (useKs)
                    {
                        this.EmitFragment(teh, watchLater.GetParagraphFormat(), typo, pe, block, bh, positions, bcW, sx, ex, j == 0, ref ksum);
                    }
                    else
                    {
                        this.EmitSegmentRun(teh, typo, bcW, ex - sx, ref ksum);
                    }
                }
            };
            //interword spacing
            if (bh.TrailingSpace > 0)
            {
                typo.imm = false;
                typo.ilr = typo.imc = false;
                typo.imq = FontHint.None;
                typo.imi = 100;
                typo.iml = 0;
                if (block.Alignment != BoxSegment.SpanKind.Justified && Options.xjj())
                {
                    typo.iml = MathHelper.tvo(20, bh.Extent, ref ksum);
                }
                teh.tln(1, typo);
            }
        }
        teh.tlo();

        if (Options.xjj())
        {
            teh.tln();
        }
        //send last bh to ref
        var eE = from la in watchLater.GetInlines() select la;
        var obj = eE.LastOrDefault();
        if (obj is Area)
        {
            watchLater.wbe((obj as Area).GetFormatting().alcc());
        }
        else if (obj is FrameElement)
        {
            watchLater.wbe((obj as FrameElement).GetFormatting().alcc());
        }
        else if (obj is ElementWrapper)
        {
            watchLater.wbe((obj as ElementWrapper).GetFormatting().alcc()); //ref 
        }
        return;
    }
}
