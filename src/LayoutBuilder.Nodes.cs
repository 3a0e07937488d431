using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

/// <summary>
/// The page's content as the layout sees it: glyphs, vector runs, picture tiles and the groups
/// (lines, paragraphs, rows, columns, tables) they are gathered into. Coordinates are points with
/// y growing upward, so Top is numerically greater than Bottom.
/// </summary>
internal partial class LayoutBuilder
{
    /// <summary>What a container stands for in the page tree.</summary>
    internal enum NodeKind
    {
        None,
        Group,
        Page,
        ColumnSet,
        Column,
        Paragraph,
        Cell,
    }

    /// <summary>How a container was split (rows or columns), or the direction of a table edge.</summary>
    internal enum EdgeKind
    {
        None,
        Rows,
        Columns,
        Horizontal,
        Vertical,
    }

    /// <summary>Where the content of a table cell came from: upright text, or text turned by 90 or 270 degrees.</summary>
    internal enum LabelSide
    {
        Default,
        Column,
        Bottom,
    }

    /// <summary>
    /// Anything placed on the page: a box with a paint order.
    /// </summary>
    internal abstract class Block
    {
        public float Left;
        public float Top;
        public float Right;
        public float Bottom;

        /// <summary>The paint order: later items have larger values.</summary>
        public uint Order;

        /// <summary>The group that holds this item, if it was given one.</summary>
        public BlockGroup Parent;

        public float Width { get { return Right - Left; } }

        public float Height { get { return Top - Bottom; } }

        public float X { get { return Left; } }

        public float Y { get { return Top; } }

        public float Area { get { return Math.Abs(Width * Height); } }

        /// <summary>The box as a rectangle from the top-left corner with a negative height.</summary>
        public RectangleF GetBounds()
        {
            return new RectangleF(Left, Top, Right - Left, Bottom - Top);
        }

        /// <summary>
        /// Takes the box from a rectangle; a negative width or height reaches left or down from the
        /// rectangle's corner.
        /// </summary>
        public virtual void SetBounds(RectangleF bounds)
        {
            Left = Math.Min(bounds.X, bounds.X + bounds.Width);
            Right = Math.Max(bounds.X, bounds.X + bounds.Width);
            Top = Math.Max(bounds.Y, bounds.Y + bounds.Height);
            Bottom = Math.Min(bounds.Y, bounds.Y + bounds.Height);
        }

        /// <summary>Recomputes the box from what the item holds.</summary>
        public virtual void UpdateBounds()
        {
            if (Top < Bottom)
            {
                float top = Bottom;
                Bottom = Top;
                Top = top;
            }
            if (Right < Left)
            {
                float right = Left;
                Left = Right;
                Right = right;
            }
        }

        /// <summary>The bottom that rows are told apart by: the baseline for text, else the box bottom.</summary>
        public virtual float ContentBottom()
        {
            return Bottom;
        }

        /// <summary>The four sides of a rectangle, top above bottom.</summary>
        internal static void Sides(RectangleF r, out float left, out float top, out float right, out float bottom)
        {
            left = Math.Min(r.X, r.X + r.Width);
            right = Math.Max(r.X, r.X + r.Width);
            top = Math.Max(r.Y, r.Y + r.Height);
            bottom = Math.Min(r.Y, r.Y + r.Height);
        }

        /// <summary>True where the box and the rectangle are no more than tolerance apart.</summary>
        public bool IsNear(RectangleF bounds, float tolerance)
        {
            float left, top, right, bottom;
            Sides(bounds, out left, out top, out right, out bottom);
            return left <= Right + tolerance && right >= Left - tolerance && bottom <= Top + tolerance && top >= Bottom - tolerance;
        }

        /// <summary>True where the box and the rectangle share an area larger than tolerance each way.</summary>
        public bool Intersects(RectangleF bounds, float tolerance)
        {
            float left, top, right, bottom;
            Sides(bounds, out left, out top, out right, out bottom);
            return left < Right - tolerance && right > Left + tolerance && bottom < Top - tolerance && top > Bottom + tolerance;
        }

        /// <summary>True where the rectangle lies inside the box, tolerance allowed on each side.</summary>
        public bool Contains(RectangleF bounds, float tolerance)
        {
            float left, top, right, bottom;
            Sides(bounds, out left, out top, out right, out bottom);
            return left >= Left - tolerance && right <= Right + tolerance && bottom >= Bottom - tolerance && top <= Top + tolerance;
        }

        /// <summary>Moves the item up (positive) or down.</summary>
        public virtual void Shift(float dy)
        {
            Top += dy;
            Bottom += dy;
        }
    }

    /// <summary>
    /// An ordered list of items with the box that encloses them.
    /// </summary>
    internal class BlockGroup : Block
    {
        private List<Block> items = new List<Block>();

        public List<Block> Items
        {
            get { return items; }
            set { items = value ?? new List<Block>(); }
        }

        public int Count()
        {
            return items.Count;
        }

        public bool IsEmpty()
        {
            return items.Count == 0;
        }

        public Block GetItem(int index)
        {
            return items[index];
        }

        public void SetItem(Block item, int index)
        {
            items[index] = item;
        }

        public Block FirstItem()
        {
            return items.Count == 0 ? null : items[0];
        }

        public Block LastItem()
        {
            return items.Count == 0 ? null : items[items.Count - 1];
        }

        public void Add(Block item)
        {
            items.Add(item);
        }

        public void Insert(Block item, int index)
        {
            items.Insert(index, item);
        }

        /// <summary>Appends the items of another group (not the group itself).</summary>
        public void AddAll(BlockGroup other)
        {
            items.AddRange(other.items);
        }

        /// <summary>Appends count items of another group from start on.</summary>
        public void AddRange(BlockGroup other, int start, int count)
        {
            items.AddRange(other.items.GetRange(start, count));
        }

        public void RemoveAt(int index)
        {
            items.RemoveAt(index);
        }

        /// <summary>Removes each of the given items that the group holds.</summary>
        public void RemoveItems(IEnumerable<Block> remove)
        {
            HashSet<Block> set = new HashSet<Block>(remove);
            items.RemoveAll(item => set.Contains(item));
        }

        public void Clear()
        {
            items.Clear();
        }

        /// <summary>
        /// Encloses the items and takes the latest paint order among them; an empty group keeps its
        /// box.
        /// </summary>
        public override void UpdateBounds()
        {
            if (items.Count == 0)
            {
                base.UpdateBounds();
                return;
            }
            Left = Bottom = float.MaxValue;
            Right = Top = float.MinValue;
            foreach (Block item in items)
            {
                Left = Math.Min(Left, item.Left);
                Right = Math.Max(Right, item.Right);
                Top = Math.Max(Top, item.Top);
                Bottom = Math.Min(Bottom, item.Bottom);
                Order = Math.Max(Order, item.Order);
            }
        }

        /// <summary>Brings the boxes of nested groups up to date, innermost first, then this one.</summary>
        public void Normalize()
        {
            foreach (Block item in items)
            {
                if (item is BlockGroup)
                    ((BlockGroup)item).Normalize();
                else
                    item.UpdateBounds();
            }
            UpdateBounds();
        }

        public override void Shift(float dy)
        {
            foreach (Block item in items)
                item.Shift(dy);
            base.Shift(dy);
        }

        /// <summary>Sorts in paint order, keeping the order of equal items.</summary>
        public void Sort()
        {
            items = items.OrderBy(item => item.Order).ToList();
        }

        /// <summary>Top down (descending top), or, ascending, bottom up by the bottom edge.</summary>
        public void SortByTop(bool ascending)
        {
            items = ascending ? items.OrderBy(item => item.Bottom).ToList() : items.OrderByDescending(item => item.Top).ToList();
        }

        /// <summary>Left to right by the left edge, or right to left.</summary>
        public void SortByLeft(bool ascending)
        {
            items = ascending ? items.OrderBy(item => item.Left).ToList() : items.OrderByDescending(item => item.Left).ToList();
        }

        public void SortByWidth()
        {
            items = items.OrderBy(item => item.Width).ToList();
        }

        public void SortByHeight()
        {
            items = items.OrderBy(item => item.Height).ToList();
        }

        /// <summary>
        /// Puts into found (where it is not null and does not hold them yet) the items that lie in
        /// the region, and returns how many items qualify. Without intersect an item must lie wholly
        /// inside; with it, it must overlap the region by at least minX of its width and minY of
        /// its height.
        /// </summary>
        public int CollectIn(List<Block> found, RectangleF region, bool intersect, bool skipFound, float minX, float minY)
        {
            float left, top, right, bottom;
            Sides(region, out left, out top, out right, out bottom);
            int count = 0;
            foreach (Block item in items)
            {
                bool inside;
                if (intersect)
                {
                    float overlapX = Math.Min(right, item.Right) - Math.Max(left, item.Left);
                    float overlapY = Math.Min(top, item.Top) - Math.Max(bottom, item.Bottom);
                    inside = overlapX >= 0f && overlapY >= 0f
                        && (item.Width <= 0f ? overlapX >= 0f : overlapX / item.Width >= minX)
                        && (item.Height <= 0f ? overlapY >= 0f : overlapY / item.Height >= minY)
                        && (overlapX > 0f || item.Width <= 0f) && (overlapY > 0f || item.Height <= 0f);
                }
                else
                {
                    inside = item.Left >= left && item.Right <= right && item.Bottom >= bottom && item.Top <= top;
                }
                if (!inside)
                    continue;
                if (found != null)
                {
                    if (skipFound && found.Contains(item))
                        continue;
                    found.Add(item);
                }
                count++;
            }
            return count;
        }

        /// <summary>Items overlapping the region at all (intersect), or lying wholly inside it.</summary>
        public int CollectIn(List<Block> found, RectangleF region, bool intersect)
        {
            return CollectIn(found, region, intersect, true, 0f, 0f);
        }

        public int CollectIn(List<Block> found, RectangleF region, bool intersect, bool skipFound)
        {
            return CollectIn(found, region, intersect, skipFound, 0f, 0f);
        }

        /// <summary>
        /// The first item painted before maxOrder whose box overlaps area and which is not the
        /// item at bounds itself; with deep, groups are searched through.
        /// </summary>
        public Block FindIntersecting(RectangleF area, uint maxOrder, RectangleF bounds, bool deep)
        {
            foreach (Block item in items)
            {
                if (deep && item is BlockGroup && !(item is Container))
                {
                    Block inner = ((BlockGroup)item).FindIntersecting(area, maxOrder, bounds, true);
                    if (inner != null)
                        return inner;
                    continue;
                }
                if (item.Order >= maxOrder || item.GetBounds() == bounds)
                    continue;
                if (item.Intersects(area, 0f))
                    return item;
            }
            return null;
        }
    }

    /// <summary>
    /// A group in the page tree (area, row, column, paragraph, cell): how it was split and which
    /// group holds it, and the covered regions that hide what was painted under them.
    /// </summary>
    internal class Container : BlockGroup
    {
        public NodeKind Kind;

        public EdgeKind Edge;

        public Container()
            : this((BlockGroup)null, NodeKind.None)
        {
        }

        public Container(BlockGroup owner, NodeKind kind)
        {
            Parent = owner;
            Kind = kind;
            Edge = EdgeKind.None;
        }

        /// <summary>The container that holds this one.</summary>
        public Container Owner
        {
            get { return Parent as Container; }
        }

        /// <summary>
        /// Registers an area painted at the given order: items painted before it that lie wholly
        /// inside it are hidden and leave the container.
        /// </summary>
        public void AddRegion(int tolerance, uint order, RectangleF area, bool partial)
        {
            float left, top, right, bottom;
            Sides(area, out left, out top, out right, out bottom);
            List<Block> hidden = new List<Block>();
            foreach (Block item in Items)
            {
                if (item.Order >= order)
                    continue;
                bool covered = partial ? item.Intersects(area, tolerance)
                    : item.Left >= left - tolerance && item.Right <= right + tolerance && item.Bottom >= bottom - tolerance && item.Top <= top + tolerance;
                if (covered)
                    hidden.Add(item);
            }
            if (hidden.Count > 0)
                RemoveItems(hidden);
        }

        /// <summary>Gives every item of a column split the container's full height.</summary>
        public void AlignItems()
        {
            foreach (Block item in Items)
            {
                item.Top = Math.Max(item.Top, Top);
                item.Bottom = Math.Min(item.Bottom, Bottom);
            }
        }

        /// <summary>Brings the box up to date; with deep, the boxes of nested groups first.</summary>
        public void UpdateBounds(bool deep)
        {
            if (deep)
                Normalize();
            else
                UpdateBounds();
        }

        /// <summary>
        /// Two neighbouring columns may be joined where they overlap vertically and the space
        /// between them is narrower than twice the largest font size they hold.
        /// </summary>
        public bool CanJoin(Container other)
        {
            bool overlaps = Bottom < other.Top && Top > other.Bottom;
            float gap = other.Left >= Right ? other.Left - Right : Left - other.Right;
            return overlaps && gap < 2f * Math.Max(LargestFontSize(), other.LargestFontSize());
        }

        /// <summary>
        /// A row split into columns may take in its neighbour row where the two rows are closer
        /// than gap and overlap horizontally.
        /// </summary>
        public bool CanJoin(Container other, float gap, float distance)
        {
            return distance < gap && Left < other.Right && Right > other.Left;
        }

        private float LargestFontSize()
        {
            float size = 0f;
            foreach (Block item in Items)
            {
                if (item is Glyph)
                    size = Math.Max(size, ((Glyph)item).FontSize);
                else if (item is Container)
                    size = Math.Max(size, ((Container)item).LargestFontSize());
            }
            return size;
        }

        /// <summary>Sorts glyphs top line first by their baselines, keeping the order of equal ones.</summary>
        public void SortByBaseline()
        {
            Items = Items.OrderByDescending(item => item is Glyph ? ((Glyph)item).Baseline : item.Top).ToList();
        }
    }

    /// <summary>
    /// One character as it was painted: its box around the baseline, its font and decoration.
    /// </summary>
    internal sealed class Glyph : Block
    {
        public int CodePoint;
        public FontBase Font;
        public float FontSize;
        public float Baseline;
        public float Ascent;
        public float Descent;
        public float Middle;
        public float Leading;
        public float CharSpacing;
        /// <summary>Horizontal scale of the glyph against its font's width (1 = as designed).</summary>
        public float HorizontalScale = 1f;
        public Color TextColor;
        public FontHint Hint;
        public bool Strikeout;
        public bool IsBold;
        public bool IsShadowed;
        public bool IsStroked;
        public bool HasOutline;
        public bool HasLeadingSpace;
        public bool HasTrailingSpace;
        public int TextIndex;
        public VectorPair OffsetLine;
        /// <summary>The link area the glyph lies in, if any.</summary>
        public Cell4 Cell;
        private bool filler;

        public Glyph()
        {
        }

        /// <summary>A blank filler in the place and style of another glyph, for a decoration across a gap.</summary>
        public Glyph(Glyph template)
        {
            CodePoint = ' ';
            Font = template.Font;
            FontSize = template.FontSize;
            Baseline = template.Baseline;
            Ascent = template.Ascent;
            Descent = template.Descent;
            Middle = template.Middle;
            Leading = template.Leading;
            TextColor = template.TextColor;
            Hint = template.Hint;
            Strikeout = template.Strikeout;
            Order = template.Order;
            TextIndex = template.TextIndex;
            Cell = template.Cell;
            Left = template.Left;
            Right = template.Right;
            Top = template.Top;
            Bottom = template.Bottom;
            filler = true;
        }

        public bool IsSpace()
        {
            return CodePoint == ' ' || CodePoint == 0xA0 || (CodePoint < 0x10000 && char.IsWhiteSpace((char)CodePoint));
        }

        public bool IsFiller()
        {
            return filler;
        }

        /// <summary>True for a code point outside the basic plane, written as a surrogate pair.</summary>
        public bool IsSurrogate()
        {
            return CodePoint > 0xFFFF;
        }

        public override float ContentBottom()
        {
            return Baseline;
        }

        public override void Shift(float dy)
        {
            base.Shift(dy);
            Baseline += dy;
            Middle += dy;
        }
    }

    /// <summary>
    /// The glyphs of one line (or of one run of it) left to right, and how the line sits in its
    /// paragraph: spacing to the next line, the space it ends in, the room left at its end.
    /// </summary>
    internal sealed class LayoutWord : Container
    {
        public float BaselineY;
        public float LineSpacing;
        public float TrailingSpace;
        public float Extent;
        public float Descent;
        public float Offset;
        public string Text = string.Empty;

        public LayoutWord(Container parent)
            : base(parent, NodeKind.None)
        {
        }

        public int CharCount
        {
            get { return Count(); }
        }

        public float LowerEdge
        {
            get { return Bottom; }
        }

        public Glyph FirstGlyph()
        {
            return (Glyph)FirstItem();
        }

        public Glyph LastGlyph()
        {
            return (Glyph)LastItem();
        }

        /// <summary>The glyph the line is measured by: the largest one that is not a space.</summary>
        public Glyph ReferenceGlyph()
        {
            Glyph best = null;
            foreach (Glyph glyph in Items)
            {
                if (best == null || (best.IsSpace() && !glyph.IsSpace()) || (glyph.FontSize > best.FontSize && !glyph.IsSpace()))
                    best = glyph;
            }
            return best;
        }

        /// <summary>The width of the line's first word: up to its first space, or the whole line.</summary>
        public float LeadingSpace()
        {
            foreach (Glyph glyph in Items)
            {
                if (glyph.IsSpace() && glyph.Left > Left)
                    return glyph.Left - Left;
            }
            return Width;
        }

        /// <summary>
        /// Takes the baseline and descent of the reference glyph; the line's box stays around its
        /// glyphs.
        /// </summary>
        public void Normalize()
        {
            Glyph reference = ReferenceGlyph();
            if (reference == null)
                return;
            BaselineY = reference.Baseline;
            Descent = reference.Descent;
        }

        public void BuildText()
        {
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            foreach (Glyph glyph in Items)
                text.Append(char.ConvertFromUtf32(glyph.CodePoint));
            Text = text.ToString();
        }

        public override float ContentBottom()
        {
            return BaselineY;
        }

        public override void Shift(float dy)
        {
            base.Shift(dy);
            BaselineY += dy;
        }
    }

    /// <summary>
    /// A paragraph: lines with one alignment, the left and right edges of its text, the indent of
    /// its first line and its line spacing (a multiple of a line, or, negative, the exact distance
    /// between lines).
    /// </summary>
    internal sealed class BoxSegment : Container
    {
        public enum SpanKind
        {
            Left,
            Center,
            Right,
            Justified,
        }

        public SpanKind Alignment;
        public float LineSpacing;
        public float Indent;
        public float TextLeft;
        public float TextRight;

        public BoxSegment(Container parent)
            : base(parent, NodeKind.None)
        {
        }

        public LayoutWord FirstWord()
        {
            return (LayoutWord)FirstItem();
        }

        public LayoutWord LastWord()
        {
            return (LayoutWord)LastItem();
        }

        /// <summary>
        /// Places the lines under the first one at the paragraph's line spacing, then encloses
        /// them.
        /// </summary>
        public override void UpdateBounds()
        {
            for (int i = 1; i < Count(); i++)
            {
                LayoutWord previous = (LayoutWord)GetItem(i - 1);
                LayoutWord line = (LayoutWord)GetItem(i);
                float top;
                if (LineSpacing < 0f)
                {
                    top = previous.Top + LineSpacing;
                }
                else
                {
                    Glyph reference = previous.ReferenceGlyph();
                    top = previous.Bottom + reference.Height - LineSpacing * reference.Leading;
                }
                line.Shift(top - line.Top);
            }
            base.UpdateBounds();
        }
    }

    /// <summary>Characters on one slanted line, with the angle of the line and its key.</summary>
    internal sealed class BoundsSummary : Container
    {
        public int Angle;
        public int LineKey;
    }

    /// <summary>
    /// A vector path the page painted: its points (after the page's rotation), whether it was
    /// stroked or filled, and its pen.
    /// </summary>
    internal sealed class LabelRun : Block
    {
        public PointF[] Points = new PointF[0];
        public bool IsStroke;
        public Color Color;
        public float LineWidth;
        public int LineJoin;
        public int LineCap;
        public float MiterLimit;
        public bool IsDashed;
        public float DashOffset;
        public float[] DashPattern;
        public bool IsRectilinear;
        public bool IsMasked;
        public Cell4 Cell;
        private RectangleF? visible;

        public LabelRun()
        {
        }

        /// <summary>A copy of another run (to be cut down to a part of it by SetBounds).</summary>
        public LabelRun(LabelRun source)
        {
            Points = source.Points;
            IsStroke = source.IsStroke;
            Color = source.Color;
            LineWidth = source.LineWidth;
            LineJoin = source.LineJoin;
            LineCap = source.LineCap;
            MiterLimit = source.MiterLimit;
            IsDashed = source.IsDashed;
            DashOffset = source.DashOffset;
            DashPattern = source.DashPattern;
            IsRectilinear = source.IsRectilinear;
            IsMasked = source.IsMasked;
            Cell = source.Cell;
            Order = source.Order;
            visible = source.visible;
            Left = source.Left;
            Top = source.Top;
            Right = source.Right;
            Bottom = source.Bottom;
        }

        /// <summary>The colour of a fill; empty for a stroke.</summary>
        public Color FillColor
        {
            get { return IsStroke ? Color.Empty : Color; }
        }

        public bool HasStroke
        {
            get { return IsStroke; }
        }

        public bool HasFill()
        {
            return !IsStroke;
        }

        /// <summary>A straight axis-parallel line or a rectangle.</summary>
        public bool IsSimple
        {
            get { return IsRectilinear && Points.Length <= 5; }
        }

        public int PointCount()
        {
            return Points.Length;
        }

        /// <summary>A filled area that can hide what lies under it.</summary>
        public bool IsValid()
        {
            return !IsStroke && Points.Length > 2 && Width > 0f && Height > 0f;
        }

        /// <summary>A stroked horizontal line.</summary>
        public bool IsHorizontal()
        {
            return IsStroke && Points.Length == 2 && Math.Abs(Points[0].Y - Points[1].Y) <= 0.02f && Points[0].X != Points[1].X;
        }

        /// <summary>Limits the run to a part of its area (the part of a picture left visible).</summary>
        public override void SetBounds(RectangleF bounds)
        {
            base.SetBounds(bounds);
            visible = GetBounds();
        }

        /// <summary>The box around the points and the pen, within the visible part where one was set.</summary>
        public override void UpdateBounds()
        {
            if (Points.Length > 0)
            {
                float pen = IsStroke ? LineWidth / 2f : 0f;
                Left = Points.Min(p => p.X) - pen;
                Right = Points.Max(p => p.X) + pen;
                Bottom = Points.Min(p => p.Y) - pen;
                Top = Points.Max(p => p.Y) + pen;
            }
            if (visible.HasValue)
            {
                float left, top, right, bottom;
                Sides(visible.Value, out left, out top, out right, out bottom);
                Left = Math.Max(Left, left);
                Right = Math.Min(Right, right);
                Top = Math.Min(Top, top);
                Bottom = Math.Max(Bottom, bottom);
            }
            base.UpdateBounds();
        }

        /// <summary>Lines up the ends of segments that are within 0.02 of horizontal or vertical.</summary>
        public void Normalize()
        {
            for (int i = 1; i < Points.Length; i++)
            {
                if (Math.Abs(Points[i].X - Points[i - 1].X) <= 0.02f)
                    Points[i].X = Points[i - 1].X;
                else if (Math.Abs(Points[i].Y - Points[i - 1].Y) <= 0.02f)
                    Points[i].Y = Points[i - 1].Y;
            }
        }

        public void MarkRectilinear()
        {
            IsRectilinear = true;
            Normalize();
        }

        /// <summary>True where another item of the list (not this one) touches or crosses the run's box.</summary>
        public bool IntersectsAny(List<Block> items, float tolerance)
        {
            foreach (Block item in items)
            {
                if (!ReferenceEquals(item, this) && item.IsNear(GetBounds(), tolerance))
                    return true;
            }
            return false;
        }

        /// <summary>Runs that belong to one drawing: rectilinear runs that touch within tolerance.</summary>
        public bool IsSimilar(LabelRun other, float tolerance)
        {
            return IsRectilinear == other.IsRectilinear && IsNear(other.GetBounds(), tolerance);
        }

        /// <summary>The area the run paints, in square points: a fill's polygon, a stroke's length times its width.</summary>
        public int CountFilledPixels()
        {
            double total = 0d;
            if (IsStroke)
            {
                for (int i = 1; i < Points.Length; i++)
                {
                    double dx = Points[i].X - Points[i - 1].X, dy = Points[i].Y - Points[i - 1].Y;
                    total += Math.Sqrt(dx * dx + dy * dy);
                }
                total *= Math.Max(1f, LineWidth);
            }
            else
            {
                for (int i = 0; i < Points.Length; i++)
                {
                    PointF a = Points[i], b = Points[(i + 1) % Points.Length];
                    total += (double)a.X * b.Y - (double)b.X * a.Y;
                }
                total = Math.Abs(total) / 2d;
            }
            return (int)Math.Min(int.MaxValue, total);
        }

        /// <summary>
        /// The axis-parallel sides of the run as table edges, each with its extent along the side
        /// (From, To) and the band its pen covers across it (Start, End).
        /// </summary>
        public List<EdgeSegment> Edges
        {
            get
            {
                List<EdgeSegment> edges = new List<EdgeSegment>();
                float half = IsStroke ? LineWidth / 2f : 0f;
                for (int i = 1; i < Points.Length; i++)
                {
                    PointF a = Points[i - 1], b = Points[i];
                    if (Math.Abs(a.Y - b.Y) <= 0.02f && a.X != b.X)
                        edges.Add(new EdgeSegment(this, EdgeKind.Horizontal, Math.Min(a.X, b.X), Math.Max(a.X, b.X), a.Y, half));
                    else if (Math.Abs(a.X - b.X) <= 0.02f && a.Y != b.Y)
                        edges.Add(new EdgeSegment(this, EdgeKind.Vertical, Math.Min(a.Y, b.Y), Math.Max(a.Y, b.Y), a.X, half));
                }
                return edges;
            }
        }
    }

    /// <summary>
    /// One side of a run as a possible table line: its direction, its extent along the line
    /// (From, To) and the band it covers across the line (Start, End around Offset).
    /// </summary>
    internal sealed class EdgeSegment
    {
        public EdgeKind Kind;
        public float From;
        public float To;
        public float Offset;
        public float Start;
        public float End;
        /// <summary>The run the edge is a side of; null for the ends of a thick line taken as edges.</summary>
        public LabelRun Source;

        /// <summary>A line of no width at a position, with no run behind it.</summary>
        public EdgeSegment(float position, EdgeKind kind)
        {
            Kind = kind;
            Offset = Start = End = position;
        }

        public EdgeSegment(LabelRun source, EdgeKind kind, float from, float to, float offset, float halfWidth)
        {
            Source = source;
            Kind = kind;
            From = from;
            To = to;
            Offset = offset;
            Start = offset - halfWidth;
            End = offset + halfWidth;
        }

        public float Thickness()
        {
            return End - Start;
        }
    }

    /// <summary>
    /// A border of a detected table: a row or a column line, with the edges drawn along it.
    /// </summary>
    internal sealed class BorderStyle
    {
        public Color Color = Color.Empty;
        public float LineWidth;
        public bool IsDashed;

        /// <summary>A line too thin or too pale to be seen as a divider.</summary>
        public bool IsFaint()
        {
            return Color.IsEmpty || Color.A < 64 || LineWidth < 0.1f || (Color.R > 230 && Color.G > 230 && Color.B > 230);
        }

        public override bool Equals(object obj)
        {
            BorderStyle other = obj as BorderStyle;
            return other != null && other.Color.ToArgb() == Color.ToArgb() && Math.Abs(other.LineWidth - LineWidth) < 0.1f && other.IsDashed == IsDashed;
        }

        public override int GetHashCode()
        {
            return Color.ToArgb() ^ IsDashed.GetHashCode();
        }
    }

    /// <summary>
    /// A row or column line of a detected table: where it lies (Position), the width its edges
    /// cover, and the edges themselves.
    /// </summary>
    internal sealed class LabelBoundary
    {
        public float Position;
        public float Width;
        private readonly EdgeKind kind;
        private readonly List<EdgeSegment> edges = new List<EdgeSegment>();
        private float low = float.MaxValue;
        private float high = float.MinValue;

        public LabelBoundary(float position, EdgeKind kind)
        {
            Position = position;
            this.kind = kind;
        }

        public void AddEdge(EdgeSegment edge)
        {
            edges.Add(edge);
            low = Math.Min(low, edge.Start);
            high = Math.Max(high, edge.End);
            Width = high - low;
        }

        /// <summary>The runs whose edges on this line reach into the span from low to high.</summary>
        public void CollectRuns(List<LabelRun> runs, float from, float to)
        {
            foreach (EdgeSegment edge in edges)
            {
                if (edge.Source != null && edge.From < to && edge.To > from && !runs.Contains(edge.Source) && edge.Source.HasFill())
                    runs.Add(edge.Source);
            }
        }

        /// <summary>
        /// An edge on this line that spans from..to and whose run covers across..acrossEnd on the
        /// other axis (a filled box that lies over the cell).
        /// </summary>
        public EdgeSegment FindCrossing(float from, float to, float across, float acrossEnd)
        {
            foreach (EdgeSegment edge in edges)
            {
                if (edge.Source == null || !edge.Source.HasFill() || edge.From > from + 1f || edge.To < to - 1f)
                    continue;
                LabelRun run = edge.Source;
                bool covers = kind == EdgeKind.Horizontal
                    ? run.Bottom <= Math.Min(across, acrossEnd) + 1f && run.Top >= Math.Max(across, acrossEnd) - 1f
                    : run.Left <= Math.Min(across, acrossEnd) + 1f && run.Right >= Math.Max(across, acrossEnd) - 1f;
                if (covers)
                    return edge;
            }
            return null;
        }

        /// <summary>
        /// The border this line draws between from and to, where its edges cover at least half of
        /// that span; null where they do not.
        /// </summary>
        public BorderStyle FindBorder(float from, float to, Color fill)
        {
            float low = Math.Min(from, to), high = Math.Max(from, to);
            float covered = 0f;
            EdgeSegment longest = null;
            float longestLength = 0f;
            foreach (EdgeSegment edge in edges)
            {
                if (edge.Source == null)
                    continue;
                float length = Math.Min(high, edge.To) - Math.Max(low, edge.From);
                if (length <= 0f)
                    continue;
                covered += length;
                if (length > longestLength)
                {
                    longest = edge;
                    longestLength = length;
                }
            }
            if (longest == null || covered < (high - low) / 2f)
                return null;
            BorderStyle border = new BorderStyle();
            LabelRun run = longest.Source;
            border.Color = run.IsStroke ? run.Color : (run.Width <= Width + 0.5f || run.Height <= Width + 0.5f ? run.Color : fill);
            border.LineWidth = Math.Max(Width, longest.Thickness());
            border.IsDashed = run.IsDashed;
            return border;
        }
    }

    /// <summary>One place of a table grid: the cell block that covers it, its fill and its four borders.</summary>
    internal sealed class GridNode
    {
        public LabelBlock Owner;
        public Color FillColor;
        public uint Order;
        public float Width;
        public BorderStyle LeftBorder;
        public BorderStyle RightBorder;
        public BorderStyle TopBorder;
        public BorderStyle BottomBorder;
    }

    /// <summary>One row of a table grid.</summary>
    internal sealed class GridRow
    {
        public float Height;
        internal readonly List<GridNode> Nodes = new List<GridNode>();

        public GridNode Cell(int column)
        {
            return Nodes[column];
        }

        public int CellCount()
        {
            return Nodes.Count;
        }
    }

    /// <summary>
    /// A cell of a detected table: the grid places it covers, its borders and fill, and the
    /// content laid out inside it.
    /// </summary>
    internal sealed class LabelBlock : Container
    {
        public int Row;
        public int Column;
        public int RowSpan = 1;
        public int ColumnSpan = 1;
        public Color FillColor;
        public BorderStyle LeftBorder;
        public BorderStyle RightBorder;
        public BorderStyle TopBorder;
        public BorderStyle BottomBorder;
        public LabelSide Side;
        public TableCellVerticalAlignment VerticalAlignment = TableCellVerticalAlignment.Top;
        private Container content;

        public LabelBlock()
            : base((BlockGroup)null, NodeKind.Cell)
        {
        }

        /// <summary>The content of the cell; the cell is its owner.</summary>
        public Container Content
        {
            get { return content; }
            set
            {
                content = value;
                if (value != null)
                    value.Parent = this;
            }
        }

        /// <summary>The turn of the cell's text: 90 for text from a column, 270 from the bottom, else 0.</summary>
        public int GetColumnCount()
        {
            return Side == LabelSide.Column ? 90 : Side == LabelSide.Bottom ? 270 : 0;
        }
    }

    /// <summary>
    /// A table found from the lines of the page: its grid of rows and columns, the cell blocks
    /// that cover the grid, and items that lie over it.
    /// </summary>
    internal sealed class ClipGroup : Block
    {
        private readonly List<GridRow> rows = new List<GridRow>();
        private readonly BlockGroup cells = new BlockGroup();
        private readonly BlockGroup children = new BlockGroup();

        public ClipGroup(int rowCount, int columnCount)
        {
            for (int row = 0; row < rowCount; row++)
            {
                GridRow gridRow = new GridRow();
                for (int column = 0; column < columnCount; column++)
                    gridRow.Nodes.Add(new GridNode());
                rows.Add(gridRow);
            }
        }

        public GridRow Row(int row)
        {
            return rows[row];
        }

        public GridNode Cell(int row, int column)
        {
            return rows[row].Nodes[column];
        }

        public int RowCount()
        {
            return rows.Count;
        }

        public int ColumnCount()
        {
            return rows.Count == 0 ? 0 : rows[0].Nodes.Count;
        }

        /// <summary>The cell blocks of the table.</summary>
        public BlockGroup GetCells()
        {
            return cells;
        }

        /// <summary>Items that lie over the table.</summary>
        public BlockGroup Children()
        {
            return children;
        }

        /// <summary>The area inside the table's outer lines.</summary>
        public RectangleF ClipPath
        {
            get { return cells.GetBounds(); }
        }

        /// <summary>Puts a divider of its own (not drawn) right of the place.</summary>
        public void InsertRightBorder(int row, int column)
        {
            SetRightBorder(row, column, new BorderStyle());
        }

        /// <summary>Continues the divider of the row above (or below) right of the place.</summary>
        public void ExtendRightBorder(int row, int column)
        {
            BorderStyle border = row > 0 && Cell(row - 1, column).RightBorder != null ? Cell(row - 1, column).RightBorder
                : row < RowCount() - 1 && Cell(row + 1, column).RightBorder != null ? Cell(row + 1, column).RightBorder
                : new BorderStyle();
            SetRightBorder(row, column, border);
        }

        public void InsertBottomBorder(int row, int column)
        {
            SetBottomBorder(row, column, new BorderStyle());
        }

        /// <summary>Continues the divider of the column left (or right) under the place.</summary>
        public void ExtendBottomBorder(int row, int column)
        {
            BorderStyle border = column > 0 && Cell(row, column - 1).BottomBorder != null ? Cell(row, column - 1).BottomBorder
                : column < ColumnCount() - 1 && Cell(row, column + 1).BottomBorder != null ? Cell(row, column + 1).BottomBorder
                : new BorderStyle();
            SetBottomBorder(row, column, border);
        }

        private void SetRightBorder(int row, int column, BorderStyle border)
        {
            Cell(row, column).RightBorder = border;
            if (column < ColumnCount() - 1)
                Cell(row, column + 1).LeftBorder = border;
        }

        private void SetBottomBorder(int row, int column, BorderStyle border)
        {
            Cell(row, column).BottomBorder = border;
            if (row < RowCount() - 1)
                Cell(row + 1, column).TopBorder = border;
        }

        /// <summary>
        /// Drops grid columns and rows that no cell block starts on (every block covering them
        /// also covers the one before), joining their size into the one before.
        /// </summary>
        public void Compact()
        {
            for (int column = ColumnCount() - 1; column > 0; column--)
            {
                bool starts = false;
                foreach (LabelBlock block in cells.Items)
                    starts |= block.Column == column;
                if (starts)
                    continue;
                foreach (GridRow row in rows)
                {
                    row.Nodes[column - 1].Width += row.Nodes[column].Width;
                    row.Nodes.RemoveAt(column);
                }
                foreach (LabelBlock block in cells.Items)
                {
                    if (block.Column < column && block.Column + block.ColumnSpan > column)
                        block.ColumnSpan--;
                    else if (block.Column > column)
                        block.Column--;
                }
            }
            for (int row = RowCount() - 1; row > 0; row--)
            {
                bool starts = false;
                foreach (LabelBlock block in cells.Items)
                    starts |= block.Row == row;
                if (starts)
                    continue;
                rows[row - 1].Height += rows[row].Height;
                rows.RemoveAt(row);
                foreach (LabelBlock block in cells.Items)
                {
                    if (block.Row < row && block.Row + block.RowSpan > row)
                        block.RowSpan--;
                    else if (block.Row > row)
                        block.Row--;
                }
            }
        }

        /// <summary>The table's box joined with the boxes of the items over it.</summary>
        public override void UpdateBounds()
        {
            children.UpdateBounds();
            if (children.Count() > 0)
            {
                Left = Math.Min(Left, children.Left);
                Right = Math.Max(Right, children.Right);
                Top = Math.Max(Top, children.Top);
                Bottom = Math.Min(Bottom, children.Bottom);
                Order = Math.Max(Order, children.Order);
            }
            base.UpdateBounds();
        }

        public override void Shift(float dy)
        {
            base.Shift(dy);
            cells.Shift(dy);
            children.Shift(dy);
        }
    }

    /// <summary>
    /// A picture the page painted, or a group of paths drawn into one, with the link area it lies
    /// in and its turn.
    /// </summary>
    internal sealed class BitmapTile : Block
    {
        private readonly Image image;
        public float Angle;
        public Cell4 Cell;
        private Padding crop = new Padding(0d, 0d, 0d, 0d);

        public BitmapTile(Image image)
        {
            this.image = image;
        }

        public Image GetImage()
        {
            return image;
        }

        /// <summary>What is cut from the picture's left, top, right and bottom, in points.</summary>
        public Padding GetCrop()
        {
            return crop;
        }

        public void SetCrop(Padding value)
        {
            crop = value;
        }
    }

    /// <summary>A shape already made for the document (a text box of turned text) and where it goes.</summary>
    internal sealed class ImageNode : Block
    {
        private readonly ShapeBase2 shape;
        public int Rotation;

        public ImageNode(ShapeBase2 shape)
        {
            this.shape = shape;
        }

        public ShapeBase2 CreateShape()
        {
            return shape;
        }
    }
}
