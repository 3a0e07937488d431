/*
 * Holds the style state of one cell as plain fields, with -1 (or -1.0) marking a value that has
 * not been set and BorderKind2.None marking an absent border kind. A new instance and ResetAsRoot
 * both put the fields into that unset state, and ResetAsRoot differs only by setting nodeKind and
 * isBuilt to 1. CopyFrom duplicates another style field by field, and InheritUnsetFrom pulls
 * selected values down from a parent style. ParseDisplay maps a keyword held in a text buffer to a
 * BorderKind2, and the remaining accessors read and write single geometry fields.
 */
using System;
using System.Collections;

internal class CellStyle
{
    internal int nodeKind;
    internal int isBuilt;
    internal float rawLeft;
    internal float rawTop;
    internal int unitLeft;
    internal int unitTop;
    /// <summary>
    /// firstValue and secondValue use -1 as the unset marker that InheritUnsetFrom tests for, and
    /// each is paired with its unit, firstUnit or secondUnit.
    /// </summary>
    internal float firstValue;
    internal float secondValue;
    internal int firstIndex;
    internal int secondIndex;
    internal int thirdIndex;
    internal float fractionX;
    internal float fractionY;
    internal HorizontalAlign firstUnit;
    internal HorizontalAlign secondUnit;
    /// <summary>
    /// zOrder stays -1 until it is set, and InheritUnsetFrom fills it from a parent only while it
    /// still holds -1.
    /// </summary>
    internal int zOrder;

    /// <summary>
    /// The four geometry fields below are hidden from debugger variable views and are reached only
    /// through Width and the Get/Set methods. Neither CopyFrom nor ResetAsRoot touches them.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private float width;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private float left;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private float top;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private float right;

    /// <summary>
    /// Each of these four-element arrays is allocated once per instance and never replaced.
    /// CopyFrom and ResetAsRoot write into them element by element, so two instances never end up
    /// sharing one array.
    /// </summary>
    internal int[] indices = new int[4];

    internal BorderKind2[] kinds = new BorderKind2[4];

    internal int sortOrder;

    internal double[] weights = new double[4];

    internal double[] ordinals = new double[4];

    internal double ratio;

    internal int mode;

    internal int count;

    internal int span;

    internal int weight;

    internal RtfConverter.Anchor position;

    internal RtfConverter.Anchor direction;

    internal bool isOpen;

    /// <summary>
    /// Puts the instance into the unset state. Index, value and weight slots become -1, border
    /// kinds become None, position becomes Undefined and direction becomes Left. Fields not
    /// assigned here, such as fractionX, keep the language's zero default.
    /// </summary>
    internal CellStyle()
    {
        ordinals[0] = -1.0;
        ordinals[1] = -1.0;
        ordinals[2] = -1.0;
        ordinals[3] = -1.0;
        nodeKind = 0;
        isBuilt = 0;
        rawLeft = 0f;
        rawTop = 0f;
        unitLeft = 0;
        unitTop = 0;
        firstValue = -1f;
        secondValue = -1f;
        firstIndex = -1;
        fractionY = -1f;
        secondIndex = -1;
        thirdIndex = -1;
        firstUnit = default(HorizontalAlign);
        secondUnit = default(HorizontalAlign);
        zOrder = -1;
        kinds[0] = BorderKind2.None;
        kinds[1] = BorderKind2.None;
        kinds[2] = BorderKind2.None;
        kinds[3] = BorderKind2.None;
        indices[0] = -1;
        indices[1] = -1;
        indices[2] = -1;
        indices[3] = -1;
        sortOrder = -1;
        weights[0] = -1.0;
        weights[1] = -1.0;
        weights[2] = -1.0;
        weights[3] = -1.0;
        ratio = 0.0;
        mode = 0;
        // Unlike most fields, count, span and weight start at 1 rather than at the -1 unset
        // marker.
        count = 1;
        span = 1;
        weight = 1;
        position = RtfConverter.Anchor.Undefined;
        direction = RtfConverter.Anchor.Left;
        isOpen = false;
    }

    /// <summary>
    /// Passes straight through to the private width field with no validation, so negative or NaN
    /// values are stored as given.
    /// </summary>
    public float Width
    {
        get
        {
            return width;
        }
        set
        {
            width = value;
        }
    }

    public void SetFirstUnit(HorizontalAlign value)
    {
        firstUnit = value;
    }

    public HorizontalAlign GetFirstUnit()
    {
        HorizontalAlign result = firstUnit;
        return result;
    }

    public void SetLeft(float value)
    {
        left = value;
    }

    public float GetLeft()
    {
        return left;
    }

    public void SetTop(float value)
    {
        top = value;
    }

    public float GetTop()
    {
        return top;
    }

    public void SetRight(float value)
    {
        right = value;
    }

    public float GetRight()
    {
        return right;
    }

    /// <summary>
    /// Takes values from the parent asymmetrically. firstValue and secondValue, together with their
    /// units, are overwritten whenever the parent has them set, even if this style already has its
    /// own. zOrder is taken only when this style's zOrder is still -1. For example, with
    /// parent.firstValue 12 and this firstValue 5, the result is 12; with parent.firstValue -1,
    /// this keeps 5. The parent is only read and is never modified.
    /// </summary>
    internal void InheritUnsetFrom(ref CellStyle parent)
    {
        // The exact equality test against -1f works because -1 is stored directly as the marker
        // rather than computed.
        bool hasFirstValue = !(parent.firstValue == -1f);
        if (hasFirstValue)
        {
            firstValue = parent.firstValue;
            firstUnit = parent.firstUnit;
        }

        bool hasSecondValue = !(parent.secondValue == -1f);
        if (hasSecondValue)
        {
            secondValue = parent.secondValue;
            secondUnit = parent.secondUnit;
        }

        bool zOrderUnset = zOrder == -1;
        if (zOrderUnset)
        {
            zOrder = parent.zOrder;
        }
    }

    /// <summary>
    /// Copies source's fields into this instance, including the array contents, which are copied
    /// element by element. Afterwards the two styles hold equal values but separate arrays, so a
    /// later change to one does not show up in the other. The private width, left, top and right
    /// fields keep this instance's own values.
    /// </summary>
    internal void CopyFrom(ref CellStyle source)
    {
        rawLeft = source.rawLeft;
        rawTop = source.rawTop;
        unitLeft = source.unitLeft;
        unitTop = source.unitTop;
        fractionY = source.fractionY;
        firstValue = source.firstValue;
        secondValue = source.secondValue;
        firstIndex = source.firstIndex;
        secondIndex = source.secondIndex;
        thirdIndex = source.thirdIndex;
        firstUnit = source.firstUnit;
        zOrder = source.zOrder;
        kinds[0] = source.kinds[0];
        kinds[1] = source.kinds[1];
        kinds[2] = source.kinds[2];
        kinds[3] = source.kinds[3];
        indices[0] = source.indices[0];
        indices[1] = source.indices[1];
        indices[2] = source.indices[2];
        indices[3] = source.indices[3];
        sortOrder = source.sortOrder;
        weights[0] = source.weights[0];
        weights[1] = source.weights[1];
        weights[2] = source.weights[2];
        weights[3] = source.weights[3];
        ratio = source.ratio;
        mode = source.mode;
        count = source.count;
        span = source.span;
        weight = source.weight;
        ordinals[0] = source.ordinals[0];
        ordinals[1] = source.ordinals[1];
        ordinals[2] = source.ordinals[2];
        ordinals[3] = source.ordinals[3];
        nodeKind = source.nodeKind;
        isBuilt = source.isBuilt;
        position = source.position;
        direction = source.direction;
        isOpen = source.isOpen;
    }

    /// <summary>
    /// Returns the instance to the same values the constructor sets, except that nodeKind and
    /// isBuilt become 1 instead of 0. An existing object can therefore be reused as a root instead
    /// of constructing a new one. The geometry fields keep whatever they held.
    /// </summary>
    internal void ResetAsRoot()
    {
        ordinals[0] = -1.0;
        ordinals[1] = -1.0;
        ordinals[2] = -1.0;
        ordinals[3] = -1.0;
        nodeKind = 1;
        isBuilt = 1;
        rawLeft = 0f;
        rawTop = 0f;
        unitLeft = 0;
        unitTop = 0;
        firstValue = -1f;
        secondValue = -1f;
        firstIndex = -1;
        fractionY = -1f;
        secondIndex = -1;
        thirdIndex = -1;
        firstUnit = default(HorizontalAlign);
        secondUnit = default(HorizontalAlign);
        zOrder = -1;
        kinds[0] = BorderKind2.None;
        kinds[1] = BorderKind2.None;
        kinds[2] = BorderKind2.None;
        kinds[3] = BorderKind2.None;
        indices[0] = -1;
        indices[1] = -1;
        indices[2] = -1;
        indices[3] = -1;
        sortOrder = -1;
        weights[0] = -1.0;
        weights[1] = -1.0;
        weights[2] = -1.0;
        weights[3] = -1.0;
        ratio = 0.0;
        mode = 0;
        count = 1;
        span = 1;
        weight = 1;
        position = RtfConverter.Anchor.Undefined;
        direction = RtfConverter.Anchor.Left;
        isOpen = false;
    }

    /// <summary>
    /// Tests the text against each keyword in turn and returns the kind for the first one whose
    /// CompareText result is 0. Because the checks run in sequence, the worst case is a full chain
    /// of eleven comparisons for unmatched text.
    /// </summary>
    public static BorderKind2 ParseDisplay(TextBuffer2 text)
    {
        bool isNone = text.CompareText("none") == 0;
        BorderKind2 kind;
        if (isNone)
        {
            kind = BorderKind2.None;
        }
        else
        {
            // The second keyword comes from StringTable rather than from a literal, and a match on
            // it yields BorderKind2.Default.
            bool isDefault = text.CompareText(StringTable.GetString2(1267823540)) == 0;
            if (isDefault)
            {
                kind = BorderKind2.Default;
            }
            else
            {
                bool isHidden = text.CompareText("hidden") == 0;
                if (isHidden)
                {
                    kind = BorderKind2.Hidden;
                }
                else
                {
                    bool isDotted = text.CompareText("dotted") == 0;
                    if (isDotted)
                    {
                        kind = BorderKind2.Dotted;
                    }
                    else
                    {
                        bool isDashed = text.CompareText("dashed") == 0;
                        if (isDashed)
                        {
                            kind = BorderKind2.Dashed;
                        }
                        else
                        {
                            bool isSolid = text.CompareText("solid") == 0;
                            if (isSolid)
                            {
                                kind = BorderKind2.Solid;
                            }
                            else
                            {
                                bool isDouble = text.CompareText("double") == 0;
                                if (isDouble)
                                {
                                    kind = BorderKind2.Double;
                                }
                                else
                                {
                                    bool isGroove = text.CompareText("groove") == 0;
                                    if (isGroove)
                                    {
                                        kind = BorderKind2.Groove;
                                    }
                                    else
                                    {
                                        bool isRidge = text.CompareText("ridge") == 0;
                                        if (isRidge)
                                        {
                                            kind = BorderKind2.Ridge;
                                        }
                                        else
                                        {
                                            bool isInset = text.CompareText("inset") == 0;
                                            if (isInset)
                                            {
                                                kind = BorderKind2.Inset;
                                            }
                                            else
                                            {
                                                bool isOutset = text.CompareText("outset") == 0;
                                                if (isOutset)
                                                {
                                                    kind = BorderKind2.Outset;
                                                }
                                                else
                                                {
                                                    // This is the fallback when no keyword matched, so
                                                    // callers receive Unknown rather than an exception
                                                    // and must handle that value themselves.
                                                    kind = BorderKind2.Unknown;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        return kind;
    }
}

