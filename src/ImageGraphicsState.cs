/*
 * Holds a table's layout properties in a TableLayout node, together with a BorderCollection, and
 * gives each property a setter and a static resolver. Each setter writes the node in place when
 * aevf() is null. Otherwise it copies the node, edits the copy and swaps it in through nat. The
 * resolvers read one nullable field of the node and report whether it held a value. IsAutoFit
 * feeds one of them to tui and falls back to true. GetStateForThread and GetBorders can keep one
 * snapshot per thread, and the two clone paths copy the node and the border set.
 */
using System;
using System.Threading;

internal sealed partial class ImageGraphicsState : FormatBase, ITableFormat
{
    /// <summary>
    /// Starts with an empty TableLayout and a border set built for ElementKind3.All. The set goes
    /// through SetBorderSet, so its tqs points back at this instance from the start.
    /// </summary>
    public ImageGraphicsState()
        : base()
    {
        this.state = new TableLayout();

        this.SetBorderSet(new BorderCollection(ElementKind3.All));
    }

    internal TableLayout GetState()
    {
        return this.state;
    }

    /// <summary>
    /// Stores the given node, then runs __nc589e28db2bff07aaaeabc74. Every branch of that method
    /// reassigns this.state, so after the call the field holds the node that method produced, not
    /// aclRawStyle itself.
    /// </summary>
    internal void SetState(TableLayout aclRawStyle)
    {
        this.state = aclRawStyle;
        this.__nc589e28db2bff07aaaeabc74();
    }

    /// <summary>
    /// Builds the snapshot from the getter methods rather than from this.state. For example, hqd
    /// gets IsAutoFit's fallback of true when the node has no value. With asStyle true, the first
    /// snapshot on each thread is stored in cachedState, and later calls on that thread return that
    /// same object. With asStyle false, a new snapshot is built on every call.
    /// </summary>
    internal TableLayout GetStateForThread(bool asStyle)
    {
        return asStyle
            ? (!this.cachedState.IsValueCreated ? this.cachedState.Value =
                new TableLayout()
                {
                    hqc = this.alvn(),
                    hqd = this.IsAutoFit(),
                    hqe = this.alvp(),
                    hqf = this.alvq(),
                    hqg = this.alvr(),
                    hqh = this.alvs(),
                    hqi = this.aegx(),
                    hqj = this.alvt(),
                    hqk = this.alvy(),
                    hql = this.alvu()
                } : this.cachedState.Value) : new TableLayout()
        {
            hqc = this.alvn(),
            hqd = this.IsAutoFit(),
            hqe = this.alvp(),
            hqf = this.alvq(),
            hqg = this.alvr(),
            hqh = this.alvs(),
            hqi = this.aegx(),
            hqj = this.alvt(),
            hqk = this.alvy(),
            hql = this.alvu()
        };
    }

    /// <summary>
    /// Uses the same per-thread scheme as GetStateForThread. With asStyle true, the first ajrf()
    /// array on a thread is kept in cachedBorders and returned on later calls from that thread;
    /// otherwise ajrf() runs each time.
    /// </summary>
    internal Alignment4[] GetBorders(bool asStyle)
    {
        return asStyle
            ? (!this.cachedBorders.IsValueCreated ? this.cachedBorders.Value = this.BorderSet().ajrf() : this.cachedBorders.Value)
            : this.BorderSet().ajrf();
    }
    /// <summary>
    /// The as cast yields null whenever tuh holds anything other than a TableElement.
    /// </summary>
    public TableElement ImageData()
    {
        return this.tuh as TableElement;
    }

    /// <summary>
    /// Hands the element to the overload that takes an IChart. A null element passes through the
    /// cast as null.
    /// </summary>
    public void SetImageData(TableElement anStyle)
    {
        this.__n369c87a471c32213af35e42d((IChart)anStyle);
    }

    public BorderCollection BorderSet()
    {
        return this.borders;
    }

    /// <summary>
    /// Assigns the collection and sets its tqs back-reference in a single expression. The
    /// constructor and both clone paths depend on this to link each new collection to its owner.
    /// </summary>
    private void SetBorderSet(BorderCollection aunCollectionBorder)
    {
        (this.borders = aunCollectionBorder).tqs = this;
    }

    /// <summary>
    /// All the single-field resolvers share this shape: cast the target to ImageGraphicsState, copy
    /// one nullable field of its node into the out parameter, and return whether that field was
    /// set.
    /// </summary>
    private static bool ResolveAlignment(FormatBase anTarget, out Alignment3? aclDecorationLine, object[] auoArgs)
    {
        aclDecorationLine = ((ImageGraphicsState)anTarget).state.hqc;
        return aclDecorationLine.HasValue;
    }

    /// <summary>
    /// This is the write path every setter repeats, each for its own field.
    /// </summary>
    public void SetAlignment(Alignment3 anDecorationLine)
    {
        // With no aevf() on the node, the field is written directly on the current node.
        if (this.state.aevf() == null)
        {
            this.state.hqc = anDecorationLine;
        }
        else
        {
            // The old node stays in a local. Only the hqm() copy receives the new value. The copy
            // then goes through the old node's aevf().nat, and the result becomes this.state.
            // alzk() runs on that result, and aevg() runs on the old node last, after this.state
            // no longer points at it.
            StateNode aclRawStyle = this.state;
            this.state = this.state.hqm();
            this.state.hqc = anDecorationLine;
            this.state = (TableLayout)aclRawStyle.aevf().nat(this.state);
            this.state.alzk();
            aclRawStyle.aevg();
        }
    }

    /// <summary>
    /// When tui() of the target is a TableElement, hqd is ignored and no value is reported.
    /// </summary>
    private static bool ResolveVisible(FormatBase anTarget, out bool? acbHasFlowGframe, object[] auoArgs)
    {
        if (anTarget.tui() is TableElement)
        {
            acbHasFlowGframe = null;
            return false;
        }
        acbHasFlowGframe = ((ImageGraphicsState)anTarget).state.hqd;
        return acbHasFlowGframe.HasValue;
    }

    /// <summary>
    /// Passes ResolveVisible and an empty argument array to tui. If no value comes back,
    /// GetValueOrDefault makes the result true.
    /// </summary>
    public bool IsAutoFit()
    {
        return this.tui(new PropertyResolver<bool?>(ImageGraphicsState.ResolveVisible), new object[0]).GetValueOrDefault(true);
    }

    /// <summary>
    /// Uses the same in-place or copy-and-replace path as SetAlignment, for hqd.
    /// </summary>
    public void SetAutoFit(bool acbHasFlowGframe)
    {
        if (this.state.aevf() == null)
        {
            this.state.hqd = acbHasFlowGframe;
        }
        else
        {
            StateNode aclRawStyle = this.state;
            this.state = this.state.hqm();
            this.state.hqd = acbHasFlowGframe;
            this.state = (TableLayout)aclRawStyle.aevf().nat(this.state);
            this.state.alzk();
            aclRawStyle.aevg();
        }
    }

    private static bool ResolveColor(FormatBase anTarget, out Color2? aiiIndent, object[] auoArgs)
    {
        aiiIndent = ((ImageGraphicsState)anTarget).state.hqe;
        return aiiIndent.HasValue;
    }
    public void SetColor(Color2 aiiIndent)
    {
        if (this.state.aevf() == null)
        {
            this.state.hqe = aiiIndent;
        }
        else
        {
            StateNode aclRawStyle = this.state;
            this.state = this.state.hqm();
            this.state.hqe = aiiIndent;
            this.state = (TableLayout)aclRawStyle.aevf().nat(this.state);
            this.state.alzk();
            aclRawStyle.aevg();
        }
    }

    private static bool ResolveColumnSpan(FormatBase anTarget, out int? ainRestrainedColdSpan, object[] auoArgs)
    {
        ainRestrainedColdSpan = ((ImageGraphicsState)anTarget).state.hqf;
        return ainRestrainedColdSpan.HasValue;
    }

    /// <summary>
    /// A value below 1 throws ArgumentOutOfRangeException before the node is touched. So 0 or a
    /// negative number never reaches hqf; any other value follows the SetAlignment path.
    /// </summary>
    public void SetRowBandSize(int ainRestrainedColdSpan)
    {
        if (ainRestrainedColdSpan < 1)
        {
            throw new ArgumentOutOfRangeException(
                StringTable.GetString2(1268186798));
        }
        if (this.state.aevf() == null)
        {
            this.state.hqf = ainRestrainedColdSpan;
        }
        else
        {
            StateNode aclRawStyle = this.state;
            this.state = this.state.hqm();
            this.state.hqf = ainRestrainedColdSpan;
            this.state = (TableLayout)aclRawStyle.aevf().nat(this.state);
            this.state.alzk();
            aclRawStyle.aevg();
        }
    }

    /// <summary>
    /// Unlike the other resolvers, this one works on the Padding passed in auoArgs[0]. It calls udj
    /// on it with hqg, or hqg's default when unset, then writes the result back into auoArgs[0] so
    /// the caller's array holds the updated value. It returns true unless ajub() reports true.
    /// </summary>
    internal static bool ResolvePadding(FormatBase anTarget, out Padding aocEntryKind, object[] auoArgs)
    {
        aocEntryKind = (Padding)auoArgs[0];
        aocEntryKind.udj(((ImageGraphicsState)anTarget).state.hqg.GetValueOrDefault());
        auoArgs[0] = aocEntryKind;

        return !aocEntryKind.ajub();
    }
    
    public void SetPadding(Padding aocEntryKind)
    {
        if (this.state.aevf() == null)
        {
            this.state.hqg = aocEntryKind;
        }
        else
        {
            StateNode aclRawStyle = this.state;
            this.state = this.state.hqm();
            this.state.hqg = aocEntryKind;
            this.state = (TableLayout)aclRawStyle.aevf().nat(this.state);
            this.state.alzk();
            aclRawStyle.aevg();
        }
    }

    private static bool ResolveLineWidth(FormatBase anTarget, out double? adAddedLeftIndent, object[] auoArgs)
    {
        adAddedLeftIndent = ((ImageGraphicsState)anTarget).state.hqh;
        return adAddedLeftIndent.HasValue;
    }

    public void SetLeftIndent(double adAddedLeftIndent)
    {
        if (this.state.aevf() == null)
        {
            this.state.hqh = adAddedLeftIndent;
        }
        else
        {
            StateNode aclRawStyle = this.state;
            this.state = this.state.hqm();
            this.state.hqh = adAddedLeftIndent;
            this.state = (TableLayout)aclRawStyle.aevf().nat(this.state);
            this.state.alzk();
            aclRawStyle.aevg();
        }
    }

    private static bool ResolveLineWidthOffset(FormatBase anTarget, out double? adAddedHotIndent, object[] auoArgs)
    {
        adAddedHotIndent = ((ImageGraphicsState)anTarget).state.hqi;
        return adAddedHotIndent.HasValue;
    }

    public void SetLineWidthOffset(double adAddedHotIndent)
    {
        if (this.state.aevf() == null)
        {
            this.state.hqi = adAddedHotIndent;
        }
        else
        {
            StateNode aclRawStyle = this.state;
            this.state = this.state.hqm();
            this.state.hqi = adAddedHotIndent;
            this.state = (TableLayout)aclRawStyle.aevf().nat(this.state);
            this.state.alzk();
            aclRawStyle.aevg();
        }
    }

    /// <summary>
    /// Like ResolveVisible, this ignores hqj and reports no value when the target's tui() is a
    /// TableElement.
    /// </summary>
    private static bool ResolveCellSize(FormatBase anTarget, out CellSize? aulDropCaps, object[] auoArgs)
    {
        if (anTarget.tui() is TableElement)
        {
            aulDropCaps = null;
            return false;
        }
        aulDropCaps = ((ImageGraphicsState)anTarget).state.hqj;
        return aulDropCaps.HasValue;
    }

    public void SetCellSize(CellSize aulDropCaps)
    {
        if (this.state.aevf() == null)
        {
            this.state.hqj = aulDropCaps;
        }
        else
        {
            StateNode aclRawStyle = this.state;
            this.state = this.state.hqm();
            this.state.hqj = aulDropCaps;
            this.state = (TableLayout)aclRawStyle.aevf().nat(this.state);
            this.state.alzk();
            aclRawStyle.aevg();
        }
    }

    private static bool ResolveRowSpan(FormatBase anTarget, out int? airHotSpan, object[] auoArgs)
    {
        airHotSpan = ((ImageGraphicsState)anTarget).state.hqk;
        return airHotSpan.HasValue;
    }

    /// <summary>
    /// Rejects values below 1 with ArgumentOutOfRangeException, just as SetRowBandSize does, and
    /// then writes hqk.
    /// </summary>
    public void SetColumnBandSize(int airHotSpan)
    {
        if (airHotSpan < 1)
        {
            throw new ArgumentOutOfRangeException(StringTable.GetString2(1268186745));
        }
        if (this.state.aevf() == null)
        {
            this.state.hqk = airHotSpan;
        }
        else
        {
            StateNode aclRawStyle = this.state;
            this.state = this.state.hqm();
            this.state.hqk = airHotSpan;
            this.state = (TableLayout)aclRawStyle.aevf().nat(this.state);
            this.state.alzk();
            aclRawStyle.aevg();
        }
    }

    private static bool ResolveVerticalAlignment(FormatBase anTarget, out TableCellVerticalAlignment? aelVerticalAlignment, object[] auoArgs)
    {
        aelVerticalAlignment = ((ImageGraphicsState)anTarget).state.hql;
        return aelVerticalAlignment.HasValue;
    }

    public void SetVerticalAlignment(TableCellVerticalAlignment aelVerticalAlignment)
    {
        if (this.state.aevf() == null)
        {
            this.state.hql = aelVerticalAlignment;
        }
        else
        {
            StateNode aclRawStyle = this.state;
            this.state = this.state.hqm();
            this.state.hql = aelVerticalAlignment;
            this.state = (TableLayout)aclRawStyle.aevf().nat(this.state);
            this.state.alzk();
            aclRawStyle.aevg();
        }
    }
    /// <summary>
    /// The new instance shares the same element object. Its node comes from hqm() and its border
    /// set from ajri(). Both replace the defaults the constructor had just created.
    /// </summary>
    public ImageGraphicsState Clone()
    {
        ImageGraphicsState anOther = new ImageGraphicsState();
        anOther.SetImageData(this.ImageData());
        anOther.state = this.state.hqm();
        anOther.SetBorderSet(this.BorderSet().ajri());

        return anOther;
    }

    /// <summary>
    /// This variant runs under a CloneContext. When an element is present, it goes through jym, and
    /// the copy holds whatever jym returns. A null element leaves the copy without one.
    /// </summary>
    internal override FormatBase __n369c87a471c32213af35e42d(CloneContext anActivation)
    {
        ImageGraphicsState anOther = new ImageGraphicsState();
        if (this.ImageData() != null)
        {
            anOther.SetImageData((TableElement)anActivation.jym(this.ImageData()));
        }
        anOther.state = this.state.hqm();
        anOther.SetBorderSet(this.BorderSet().ajri());

        return anOther;
    }

    /// <summary>
    /// Resets the instance. After the base reset, it calls ajrh on the border set and aevg on the
    /// old node, then installs a fresh TableLayout. It finishes with __nc589e28db2bff07aaaeabc74,
    /// so the new node passes through the same nat step as in SetState.
    /// </summary>
    public override void __n369c87a471c32213af35e42d()
    {
        base.__n369c87a471c32213af35e42d();

        this.BorderSet().ajrh();

        this.state.aevg();
        this.state = new TableLayout();
        this.__nc589e28db2bff07aaaeabc74();
    }

    /// <summary>
    /// Compares in three steps: the nodes first, then every border type listed by this instance's
    /// collection, then the elements. A missing border counts as Alignment4.Empty on both sides.
    /// The elements match when both are null, are the same object, or Equals says so.
    /// </summary>
    public override bool Equals(object o)
    {
        if (!(o is ImageGraphicsState))
        {
            return false;
        }
        if (this == o)
        {
            return true;
        }
        ImageGraphicsState other = (ImageGraphicsState)o;
        if (!other.state.Equals(this.state))
        {
            return false;
        }
        foreach (SautinSoft.Document.SingleBorderType borderType in this.borders.GetBorderTypes())
        {
            Alignment4 border = this.borders.GetBorder(borderType).GetValueOrDefault(Alignment4.Empty);
            if (!border.Equals(other.borders.GetBorder(borderType).GetValueOrDefault(Alignment4.Empty)))
            {
                return false;
            }
        }
        return this.ImageData() == other.ImageData()
            || this.ImageData() != null && this.ImageData().Equals(other.ImageData());
    }
    /// <summary>
    /// With a non-null ajro(), the node goes through nat in one of two ways. If the node has no
    /// aevf(), it goes through ajro().alqv().jxm().nat. Otherwise it goes through its own
    /// aevf().nat, and the old node then gets aevg(). alzk() runs on the result in both cases.
    /// Without ajro(), the node gets aevg() first and is then replaced by its hqm() copy.
    /// </summary>
    internal override void __nc589e28db2bff07aaaeabc74()
    {
        if (this.ajro() != null)
        {
            if (this.state.aevf() == null)
            {
                this.state = (TableLayout)this.ajro().alqv().jxm().nat(this.state);
                this.state.alzk();
            }
            else
            {
                StateNode aclStyle = this.state;
                this.state = (TableLayout)this.state.aevf().nat(this.state);
                this.state.alzk();
                aclStyle.aevg();
            }
        }
        else
        {
            this.state.aevg();
            this.state = this.state.hqm();
        }
    }

    /// <summary>
    /// Reports no value when the target is not an ImageGraphicsState; otherwise it returns the
    /// Bottom entry of the target's border set.
    /// </summary>
    private static bool ResolveBorder(FormatBase anTarget, out Alignment4? aunBorder, object[] auoArgs)
    {
        ImageGraphicsState target = anTarget as ImageGraphicsState;
        aunBorder = target == null
            ? (Alignment4?)null
            : target.BorderSet().GetBorder(SautinSoft.Document.SingleBorderType.Bottom);
        return aunBorder.HasValue;
    }

    /// <summary>
    /// Calls aevg on the node and clears the field; a null node is skipped.
    /// </summary>
    ~ImageGraphicsState()
    {
        if (this.state != null)
        {
            this.state.aevg();
            this.state = null;
        }
    }

    /// <summary>
    /// Reassigned by the setters' copy path, SetState, the reset and __nc589e28db2bff07aaaeabc74. A
    /// reference read before one of those calls can therefore differ from the current field.
    /// </summary>
    private TableLayout state;

    private BorderCollection borders;

    /// <summary>
    /// Each thread gets its own slot, filled on that thread's first GetStateForThread(true) call
    /// and returned from then on.
    /// </summary>
    private ThreadLocal<TableLayout> cachedState =
        new ThreadLocal<TableLayout>();

    /// <summary>
    /// Works like cachedState, for the border array returned by GetBorders(true).
    /// </summary>
    private ThreadLocal<Alignment4[]> cachedBorders =
        new ThreadLocal<Alignment4[]>();
}
