/*
 * Computes the horizontal free columns left in a container's area once keyed obstacle regions are
 * placed around it. Each entry maps a NodeKey to a RegionData, and GetBlockedSpans turns one entry
 * into blocked horizontal spans for a given area. It uses the key's padding, alignment and
 * direction, and for Tight and Through alignment it intersects polygons through a shared Clipper.
 * TryPlace gathers those spans over all visible entries, sorts and prunes them, and keeps the gaps
 * of at least MinGap as new FieldLayoutPass children of the container.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Each entry is one obstacle; Merge uses Dictionary.Add, so copying in a key already present
/// throws ArgumentException.
/// </summary>
sealed class SlicePlanner : 
    Dictionary<NodeKey, RegionData>
{
    /// <summary>
    /// Each planner owns its own Clipper, which GetBlockedSpans reuses for every Tight or Through
    /// entry it processes.
    /// </summary>
    public SlicePlanner(ContainerNodeBase as_, bool by)
    {
        _clipper = new Clipper();
        _column = as_;
        _reversed = by;
    }

    /// <summary>
    /// Same as the two-argument constructor with the reversed flag set to false.
    /// </summary>
    public SlicePlanner(
        ContainerNodeBase as_)
        : this(as_, false)
    {
    }

    /// <summary>
    /// Fixed-point factor for clipper coordinates: a value of 3.14 becomes 62.8 and is truncated to
    /// 62, so detail finer than 1/20 of a unit is lost.
    /// </summary>
    private static readonly long Scale = 20L;

    /// <summary>
    /// Free gaps narrower than this are dropped in TryPlace rather than becoming columns.
    /// </summary>
    private static readonly double MinGap = 0.05;

    public ContainerNodeBase GetColumn()
    {
        ContainerNodeBase as_ = _column;
        return as_;
    }

    public bool IsReversed()
    {
        bool as_ = _reversed;
        return as_;
    }

    /// <summary>
    /// Multiplies X and Y by Scale and casts to long, which truncates toward zero; Z is not carried
    /// over.
    /// </summary>
    private static List<ScaledPoint> ToScaled(
        Point3[] as_)
    {
        List<ScaledPoint> do_ = new List
            <ScaledPoint>();
        foreach (Point3 is_ in as_)
        {
            do_.Add(
                new ScaledPoint(
                    (long)(is_.GetX() * Scale), 
                    (long)(
                        is_.GetY() * 
                        Scale)));
        }
        List<ScaledPoint> in_ = do_;
        return in_;
    }

    /// <summary>
    /// Returns the spans of area as_ that obstacle by blocks, or null when it blocks nothing; each
    /// span keeps the absolute Left, uses Top 0 and takes the area's full height.
    /// </summary>
    private LayoutRect[] GetBlockedSpans(
        LayoutRect as_, 
        RegionData by, 
        NodeKey do_)
    {
        double amhh = as_.Left;
        LayoutRect[] if_;
        Padding in_ = do_.CreateParagraph();
        // The area is widened by the key's padding with the sides swapped (left edge minus right
        // padding and so on), which is the same as growing the obstacle by its padding before the
        // overlap tests.
        double is_ = amhh - 
            in_.GetRight();
        double amhi = as_.GetRight();
        in_ = do_.CreateParagraph();
        double on = amhi + 
            in_.Left;
        double amhj = 
            as_.Top;
        in_ = do_.CreateParagraph();
        double for_ = amhj - 
            in_.GetBottom();
        double amhl = as_
            .GetBottom();
        in_ = do_.CreateParagraph();
        double cue = amhl + 
            in_.Top;
        if_ = null;
        // An obstacle entirely above or below the padded area blocks nothing, whatever its
        // alignment.
        if (!(by.Second.Top <= cue && 
            by.Second.GetBottom() >= for_))
        {
            return null;
        }
        switch (
            do_.CreateAlignment())
        {
        // Square blocks one span covering the obstacle's padded X extent, clamped to the area.
        case Alignment2.Square:
            if (
                by.Second.Left < 
                    on && 
                by.Second.GetRight() > 
                    is_)
            {
                double amhm = 
                    as_.Left;
                double amhn = 
                    by.Second.Left;
                in_ = do_
                    .CreateParagraph();
                // Example: area 0..100, obstacle 40..60, padding 5 on each side gives the span
                // 35..65 with width 30.
                double ltr_ = Math.Max(
                    amhm, 
                    amhn - 
                        in_.Left);
                double amho = as_
                    .GetRight();
                double amhp = by.Second
                    .GetRight();
                in_ = do_
                    .CreateParagraph();
                double srp_ = Math.Min(
                    amho, amhp + 
                        in_.GetRight());
                if_ = new LayoutRect[] { new 
                    LayoutRect(
                    ltr_, 0.0, 
                    srp_ - 
                        ltr_, 
                    as_.Height)
                };
            }
            break;
        // TopAndBottom blocks the whole area width, and the direction step below is skipped.
        case Alignment2.TopAndBottom:
            return new LayoutRect[] { as_ };
        // Tight and Through clip the obstacle's Grid polygons against the padded area, giving one
        // span per resulting polygon.
        case Alignment2.Tight:
        case Alignment2.Through:
            if (
                by.Second.Left < 
                    on && 
                by.Second.GetRight() > 
                    is_)
            {
                _clipper.__n0eeeb508002f4ede77608d2d();
                // The padded area rectangle is the clip path, scaled to integer coordinates.
                _clipper.aasb(
                    ToScaled(
                        new Point3[] { new Point3(
                                is_, 
                                for_), 
                            new Point3(
                                is_, 
                                cue), 
                            new Point3(
                                on, 
                                cue), 
                            new Point3(
                                on, 
                                for_)
                }), FlattenMode.Clip);
                // Every polygon of the obstacle's grid is added as a subject path.
                foreach (Point3[] amhq 
                    in by.Grid)
                {
                    _clipper.aasb(
                        ToScaled(amhq), 
                        FlattenMode.Subject);
                }
                List<List<ScaledPoint>> amhs = 
                    new List<List<ScaledPoint>>();
                // A failed or empty intersection leaves if_ null, so the direction step treats the
                // obstacle as blocking nothing.
                if (!_clipper.aezp(
                        ClipMode.Intersection, amhs) || 
                    amhs.Count == 0)
                {
                    break;
                }
                if_ = new LayoutRect[amhs.Count];
                for (int amht = 0; 
                        amht < if_.Length; 
                        amht++)
                {
                    List<ScaledPoint> amhr = 
                        amhs[amht];
                    long amhu = amhr.Min(
                        point => point.X);
                    long amhv = amhr.Max(
                        point => point.X);
                    double amhw = 
                        as_.Left;
                    long amhx = amhu;
                    in_ = do_
                        .CreateParagraph();
                    // Each piece's X extent is scaled back by Scale, widened by the padding and
                    // clamped to the area, just as in the Square case.
                    double amhy = 
                        Math.Max(
                            amhw, 
                            (double)amhx / 
                            Scale - 
                                in_.Left);
                    double amhz = as_
                        .GetRight();
                    long amia = amhv;
                    in_ = do_
                        .CreateParagraph();
                    double amib = Math.Min(
                        amhz, 
                        (double)amia / 
                        Scale + 
                            in_.GetRight());
                    if_[amht] = new 
                        LayoutRect(
                        amhy, 0.0, 
                        amib - 
                            amhy, 
                        as_.Height);
                }
            }
            break;
        default:
            throw new InvalidOperationException();
        }
        // The direction can widen the result: Right blocks from the leftmost span to the area's
        // right edge, Left blocks from the area's left edge to the rightmost span, and any other
        // value keeps the spans as computed.
        switch (
            do_
            .CreateList(
                ))
        {
        case Direction2.Right:
            if (if_ == null)
            {
                // With no spans, Right still blocks the whole area when the padded left edge lies
                // at or beyond the obstacle's left edge.
                if (
                    is_ >= by.Second.Left)
                {
                    if_ = new LayoutRect[] { as_ };
                }
                break;
            }
            double amic = 
                if_.Min(
                    rect => rect.Left);
            if_ = new LayoutRect[] { new 
                LayoutRect(
                amic, 0.0, 
                as_.GetRight() - 
                    amic, 
                as_.Height)
            };
            break;
        case Direction2.Left:
            if (if_ == null)
            {
                // Mirror of the Right case: the whole area is blocked when the padded right edge
                // is at or before the obstacle's right edge.
                if (
                    on <= 
                        by.Second.GetRight())
                {
                    if_ = new LayoutRect[] { as_ };
                }
                break;
            }
            double amid = 
                if_.Max(
                    rect => rect.GetRight());
            if_ = new LayoutRect[] { new 
                LayoutRect(
                as_.Left, 0.0, 
                amid - 
                    as_.Left, 
                as_.Height)
            };
            break;
        }
        LayoutRect[] amie = if_;
        return amie;
    }

    /// <summary>
    /// True only when the container has as many direct children as there are rectangles and each
    /// child's bounds equal the rectangle at the same position.
    /// </summary>
    private bool HasSameColumns(
        ContainerNode3 as_, 
        List<LayoutRect> by)
    {
        if (by.Count != 
            as_.GetDirectChildren().Count())
        {
            return false;
        }
        else
        {
            int do_ = 0;
            foreach (
                FieldLayoutPass @is in 
                as_.GetDirectChildren())
            {
                if (
                    @is.GetBounds() != by[do_])
                {
                    return false;
                }
                do_++;
            }
            return true;
        }
    }

    /// <summary>
    /// Returns NoObstacles when the planner is empty or no visible entry blocks the area, Unchanged
    /// when the computed columns already match the children, and otherwise Changed after rebuilding
    /// the children.
    /// </summary>
    public FitResult TryPlace(
        ContainerNode3 as_, double by)
    {
        FitResult do_;
        if (Count == 0)
        {
            do_ = 
                FitResult.NoObstacles;
        }
        else
        {
            LayoutRect is_ = as_.GetBounds(
                node => node != null);
            // A first fragment has its area grown upward by its container's top margin, so
            // obstacles lying in that margin also count.
            if (as_.IsFirstFragment())
            {
                ConnectorLayoutNode @on = 
                    (ConnectorLayoutNode)(object)as_.GetContainer();
                is_ = new LayoutRect(
                    is_.Left, 
                    is_.Top - 
                        @on.GetMargins().Top, 
                    is_.Width, 
                    is_.Height + 
                        @on.GetMargins().Top);
            }
            // The area's height is reduced by by before spans are computed.
            is_ = new LayoutRect(is_.Left, 
                is_.Top, is_.Width, 
                is_.Height - by);
            List<LayoutRect> for_ = 
                new List<LayoutRect>();
            foreach (KeyValuePair<
                NodeKey, RegionData> 
                cue in 
                this)
            {
                // Hidden entries are skipped entirely.
                if (
                    cue.Value.Visibility == 
                        FlagValue.Hidden)
                {
                    continue;
                }
                LayoutRect[] amhk 
                    = GetBlockedSpans(
                        is_, cue.Value, 
                        cue.Key);
                if (amhk == null)
                {
                    continue;
                }
                for_.AddRange(
                    amhk);
            }
            List<LayoutRect> @get = 
                new List<LayoutRect>();
            if (for_.Count <= 0)
            {
                return 
                    FitResult.NoObstacles;
            }
            // Sorting by Left lets the loops below work on neighbours only.
            for_.Sort(
                (first, second) => first.Left.CompareTo(second.Left));
            int @int;
            // A span whose right edge does not pass the previous kept span's right edge lies
            // inside that span and is removed. The index steps back so the next span is compared
            // with the same one. Example: 0..40, 10..30, 20..60 keeps 0..40 and 20..60.
            for (@int = 1; 
                @int < for_.Count; @int++)
            {
                double
                    amhl = for_[@int - 1]
                    .GetRight();
                double amhm = 
                    for_[@int].GetRight();
                if (amhl >= amhm)
                {
                    for_.RemoveAt(@int--);
                }
            }
            // Gap rectangles use X relative to the area's left edge. Example: with area 10..110
            // and spans 30..50 and 60..80, the gaps are x 0 width 20, x 40 width 10, and x 70
            // width 30.
            if (for_[0].Left - 
                is_.Left >= MinGap)
            {
                @get.Add(new LayoutRect(0.0, 
                    0.0, 
                    for_[0].Left - 
                        is_.Left, 
                    is_.Height));
            }
            int @new = for_.Count;
            for (@int = 0; 
                @int < @new - 1; 
                @int++)
            {
                double @for = for_[@int + 1].Left;
                double amhn = 
                    for_[@int].GetRight();
                // Overlapping neighbours give a negative width here, which is skipped like any gap
                // below MinGap.
                double not_ = 
                    @for - 
                    amhn;
                if (not_ < MinGap)
                {
                    continue;
                }
                @get.Add(new LayoutRect(
                    amhn - 
                        is_.Left, 
                    0.0, 
                    not_, 
                    is_.Height));
            }
            if (is_.GetRight() - 
                for_[@new - 1].GetRight() >= 
                MinGap)
            {
                @get.Add(new LayoutRect(
                    for_[@new - 1]
                    .GetRight() - 
                        is_.Left, 
                    0.0, 
                    is_.GetRight() - 
                        for_[@new - 1]
                    .GetRight(), 
                    is_.Height));
            }
            // Children are only replaced when the layout differs, so an unchanged result leaves
            // the existing FieldLayoutPass objects in place.
            if (!HasSameColumns(as_, @get))
            {
                as_.ClearChildren();
                foreach (LayoutRect @object 
                    in @get)
                {
                    FieldLayoutPass obj = 
                        new FieldLayoutPass(as_);
                    obj.SetBounds(@object);
                    as_.Append(obj);
                }
                do_ = FitResult.Changed;
            }
            else
            {
                do_ = FitResult.Unchanged;
            }
        }
        return do_;
    }

    /// <summary>
    /// Copies every entry of the other planner into this one; its column and reversed flag are not
    /// taken over.
    /// </summary>
    public void Merge(SlicePlanner as_)
    {
        foreach (KeyValuePair<NodeKey, 
            RegionData> by in as_)
        {
            Add(by.Key, by.Value);
        }
    }

    private ContainerNodeBase _column;

    private bool _reversed;

    /// <summary>
    /// Shared by every call to GetBlockedSpans and reset at the start of each Tight or Through
    /// intersection, so the planner is meant for use from one thread at a time.
    /// </summary>
    private Clipper _clipper;
}
