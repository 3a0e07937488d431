/// <summary>
/// Holds a shape's integer bounds, float bounds, flags, wrap anchor and a property array, and
/// serializes them as a nested group of control words. Top-level shapes keep their position in the
/// left/top/width/height fields, while shapes with a parent also keep offsets in the property
/// array. WriteTo emits the group, calls WriteLayout only for shapes without a parent, and writes
/// children through the sink for text boxes and groups. ApplyField is the reverse of WriteLayout
/// and sets one field from a parsed option and value.
/// </summary>
internal class ElementLayout : ElementBase2
{
    /// <summary>
    /// Right and bottom are not stored; they are derived as left + width and top + height.
    /// </summary>
    private int top = 0;

    private int left = 0;

    private int width = 0;

    private int height = 0;

    /// <summary>
    /// Holds the value behind GetFlags and SetFlags, which WriteLayout writes as the shape flags
    /// option after casting it to int.
    /// </summary>
    private uint fontSize = 0;

    /// <summary>
    /// Read and written only through GetFloatBounds and SetFloatBounds; SetBounds does not touch
    /// it.
    /// </summary>
    private System.Drawing.RectangleF textContainerTopLeftPos;

    /// <summary>
    /// The wrap mode is kept in a field, unlike alignment, which lives in Properties.
    /// </summary>
    private AnchorMode anchor;

    /// <summary>
    /// Indexed by FieldIndex; it holds alignment, border and line style, offsets, rotation, and the
    /// shape type and text that are set during WriteTo.
    /// </summary>
    protected ArrayValue Properties;

    protected internal ElementKind4 Kind;

    /// <summary>
    /// A non-null Parent switches the offset accessors to Properties and stops WriteTo from writing
    /// the bounds.
    /// </summary>
    protected internal LayoutBlock Parent;

    protected ContentSection Children;

    internal ElementLayout(ElementKind4 kind)
    {
        wtx = StateFlag.Layout;
        Kind = kind;
        Parent = null;
        Properties = new ArrayValue();
        Children = new ContentSection();
        // Every shape starts with anchor None. Groups also get alignment None, zero margins and
        // both LayoutInCell and AllowOverlap cleared, while every other kind gets alignment
        // Square.
        SetAnchor(AnchorMode.None);
        if (kind == ElementKind4.Group)
        {
            SetAlignment(AnchorMode.None);
            GetProperties()[FieldIndex.MarginLeft].SetValue(0);
            GetProperties()[FieldIndex.MarginRight].SetValue(0);
            GetProperties()[FieldIndex.MarginTop].SetValue(0);
            GetProperties()[FieldIndex.MarginBottom].SetValue(0);
            GetProperties()[FieldIndex.LayoutInCell].SetValue(false);
            GetProperties()[FieldIndex.AllowOverlap].SetValue(false);
        }
        else
        {
            SetAlignment(AnchorMode.Square);
        }
    }

    public virtual ElementKind4 GetKind()
    {
        return Kind;
    }

    public virtual int Top
    {
        get
        {
            return top;
        }

        set
        {
            top = value;
        }
    }

    public virtual int GetBottom()
    {
        return top + height;
    }

    /// <summary>
    /// Stores the bottom as a height relative to the current top, so set Top first. A bottom above
    /// top goes through the Height setter's negative case.
    /// </summary>
    public virtual void SetBottom(int bottom)
    {
        Height = bottom - top;
    }

    public virtual int Left
    {
        get
        {
            return left;
        }

        set
        {
            left = value;
        }
    }

    public virtual int GetRight()
    {
        return left + width;
    }

    public virtual void SetRight(int right)
    {
        Width = right - left;
    }

    public virtual int Width
    {
        get
        {
            return width;
        }

        set
        {
            // A negative width flips the box so width stays non-negative. For example, left 10
            // with width -4 becomes left 6 and width 4, so SetRight(6) on left 10 yields the span
            // 6 to 10.
            if (value < 0)
            {
                left += value;
                width = -value;
            }
            else
            {
                width = value;
            }
        }
    }

    public virtual int Height
    {
        get
        {
            return height;
        }

        set
        {
            // The same normalization applies vertically: top 20 with height -5 becomes top 15 and
            // height 5.
            if (value < 0)
            {
                top += value;
                height = -value;
            }
            else
            {
                height = value;
            }
        }
    }

    public virtual uint GetFlags()
    {
        return fontSize;
    }

    public virtual void SetFlags(uint fontSize)
    {
        this.fontSize = fontSize;
    }

    public virtual System.Drawing.Rectangle GetBounds()
    {
        return new System.Drawing.Rectangle(Left, Top, Width, Height);
    }

    /// <summary>
    /// Left and Top are set before Width and Height. A rectangle with a negative width or height
    /// would then shift the edge just set.
    /// </summary>
    public virtual void SetBounds(System.Drawing.Rectangle newRect)
    {
        Left = newRect.Left;
        Top = newRect.Top;
        Width = newRect.Width;
        Height = newRect.Height;
    }

    internal virtual System.Drawing.RectangleF GetFloatBounds()
    {
        return textContainerTopLeftPos;
    }

    internal virtual void SetFloatBounds(System.Drawing.RectangleF bbox)
    {
        textContainerTopLeftPos = bbox;
    }

    public virtual bool HasParent()
    {
        return Parent != null;
    }

    public virtual LayoutBlock GetParent()
    {
        return Parent;
    }

    public virtual ContentSection GetChildren()
    {
        return Children;
    }

    public virtual FrameShape GetBorderStyle()
    {
        return (FrameShape)Properties[FieldIndex.BorderStyle].GetInt();
    }

    public virtual void SetBorderStyle(FrameShape borderStyle)
    {
        Properties[FieldIndex.BorderStyle].SetValue((int)borderStyle);
    }

    public virtual LineStyle GetLineStyle()
    {
        return (LineStyle)Properties[FieldIndex.LineStyle].GetInt();
    }

    public virtual void SetLineStyle(LineStyle lineStyle)
    {
        Properties[FieldIndex.LineStyle].SetValue((int)lineStyle);
    }

    /// <summary>
    /// With a parent, the offset comes from Properties; otherwise it is the plain left edge. The
    /// right and bottom variants fall back to the derived edges in the same way.
    /// </summary>
    public virtual int GetLeftOffset()
    {
        if (HasParent())
        {
            return Properties[FieldIndex.LeftOffset].GetInt();
        }
        return Left;
    }

    /// <summary>
    /// The property is written only when a parent exists, but Left is set in either case.
    /// </summary>
    public virtual void SetLeftOffset(int value)
    {
        if (HasParent())
        {
            Properties[FieldIndex.LeftOffset].SetValue(value);
        }
        Left = value;
    }

    public virtual int GetRightOffset()
    {
        if (HasParent())
        {
            return Properties[FieldIndex.RightOffset].GetInt();
        }
        return GetRight();
    }

    /// <summary>
    /// SetRight measures from the current Left, so set the left offset before the right one.
    /// </summary>
    public virtual void SetRightOffset(int value)
    {
        if (HasParent())
        {
            Properties[FieldIndex.RightOffset].SetValue(value);
        }
        SetRight(value);
    }

    public virtual int GetTopOffset()
    {
        if (HasParent())
        {
            return Properties[FieldIndex.TopOffset].GetInt();
        }
        return Top;
    }

    public virtual void SetTopOffset(int value)
    {
        if (HasParent())
        {
            Properties[FieldIndex.TopOffset].SetValue(value);
        }
        Top = value;
    }

    public virtual int GetBottomOffset()
    {
        if (HasParent())
        {
            return Properties[FieldIndex.BottomOffset].GetInt();
        }
        return GetBottom();
    }

    public virtual void SetBottomOffset(int value)
    {
        if (HasParent())
        {
            Properties[FieldIndex.BottomOffset].SetValue(value);
        }
        SetBottom(value);
    }

    public virtual float GetRotation()
    {
        // Brings the stored angle into 0..360. For example, -30 gives 330 and 720 gives 360,
        // because only values above 360 are reduced.
        float rotation = GetProperties()[FieldIndex.Rotation].GetFloat();
        while (rotation < 0f)
        {
            rotation += 360f;
        }
        while (rotation > 360f)
        {
            rotation -= 360f;
        }
        return rotation;
    }

    public virtual AnchorMode GetAlignment()
    {
        return (AnchorMode)Properties[FieldIndex.Alignment].GetInt();
    }

    public virtual void SetAlignment(AnchorMode alignment)
    {
        Properties[FieldIndex.Alignment].SetValue((int)alignment);
    }

    public virtual AnchorMode GetAnchor()
    {
        return anchor;
    }

    public virtual void SetAnchor(AnchorMode anchor)
    {
        this.anchor = anchor;
    }

    public virtual ArrayValue GetProperties()
    {
        return Properties;
    }

    protected void WriteLayout(System.Text.StringBuilder builder)
    {
        // Edges are written as left, top, right and bottom rather than width and height. Unmatched
        // border or line styles fall back to the ignore options.
        ConfigOption.ShapeLeft.AppendTo(builder, Left);
        ConfigOption.ShapeTop.AppendTo(builder, Top);
        ConfigOption.ShapeRight.AppendTo(builder, GetRight());
        ConfigOption.ShapeBottom.AppendTo(builder, GetBottom());
        ConfigOption.ShapeFlags.AppendTo(builder, (int)GetFlags());
        switch (GetBorderStyle())
        {
            case FrameShape.Column:
                ConfigOption.HorizontalColumn.AppendTo(builder);
                break;
            case FrameShape.Margin:
                ConfigOption.HorizontalMargin.AppendTo(builder);
                break;
            case FrameShape.Page:
                ConfigOption.HorizontalPage.AppendTo(builder);
                break;
            default:
                ConfigOption.HorizontalIgnore.AppendTo(builder);
                break;
        }
        switch (GetLineStyle())
        {
            case LineStyle.Paragraph:
                ConfigOption.VerticalParagraph.AppendTo(builder);
                break;
            case LineStyle.Margin:
                ConfigOption.VerticalMargin.AppendTo(builder);
                break;
            case LineStyle.Page:
                ConfigOption.VerticalPage.AppendTo(builder);
                break;
            default:
                ConfigOption.VerticalIgnore.AppendTo(builder);
                break;
        }
        // Maps the anchor to wrap codes 1 to 5; an anchor matching none of these cases writes no
        // wrap option.
        switch (GetAnchor())
        {
            case AnchorMode.TopBottom:
                ConfigOption.ShapeWrap.AppendTo(builder, 1);
                break;
            case AnchorMode.Square:
                ConfigOption.ShapeWrap.AppendTo(builder, 2);
                break;
            case AnchorMode.None:
                ConfigOption.ShapeWrap.AppendTo(builder, 3);
                break;
            case AnchorMode.Tight:
                ConfigOption.ShapeWrap.AppendTo(builder, 4);
                break;
            case AnchorMode.Through:
                ConfigOption.ShapeWrap.AppendTo(builder, 5);
                break;
        }
    }

    /// <summary>
    /// Reverses WriteLayout for one option, matching it by reference. Options it does not match,
    /// including the ignore options, leave the shape unchanged.
    /// </summary>
    internal void ApplyField(ConfigOption option, int value)
    {
        if (ReferenceEquals(option, ConfigOption.ShapeLeft))
        {
            Left = value;
        }
        else if (ReferenceEquals(option, ConfigOption.ShapeTop))
        {
            Top = value;
        }
        else if (ReferenceEquals(option, ConfigOption.ShapeRight))
        {
            // Right and bottom become width and height against the current left and top, so the
            // left and top options must be applied first.
            SetRight(value);
        }
        else if (ReferenceEquals(option, ConfigOption.ShapeBottom))
        {
            SetBottom(value);
        }
        else if (ReferenceEquals(option, ConfigOption.ShapeFlags))
        {
            SetFlags((uint)value);
        }
        else if (ReferenceEquals(option, ConfigOption.HorizontalPage)
            || ReferenceEquals(option, ConfigOption.HorizontalMargin)
            || ReferenceEquals(option, ConfigOption.HorizontalColumn))
        {
            SetBorderStyle(ReferenceEquals(option, ConfigOption.HorizontalPage) ? FrameShape.Page
                : ReferenceEquals(option, ConfigOption.HorizontalMargin) ? FrameShape.Margin : FrameShape.Column);
        }
        else if (ReferenceEquals(option, ConfigOption.VerticalPage)
            || ReferenceEquals(option, ConfigOption.VerticalMargin)
            || ReferenceEquals(option, ConfigOption.VerticalParagraph))
        {
            SetLineStyle(ReferenceEquals(option, ConfigOption.VerticalPage) ? LineStyle.Page
                : ReferenceEquals(option, ConfigOption.VerticalMargin) ? LineStyle.Margin : LineStyle.Paragraph);
        }
        else if (ReferenceEquals(option, ConfigOption.ShapeWrap))
        {
            // Wrap codes other than 1 to 5 are ignored, so the current anchor is kept.
            switch (value)
            {
                case 1:
                    SetAnchor(AnchorMode.TopBottom);
                    break;
                case 2:
                    SetAnchor(AnchorMode.Square);
                    break;
                case 3:
                    SetAnchor(AnchorMode.None);
                    break;
                case 4:
                    SetAnchor(AnchorMode.Tight);
                    break;
                case 5:
                    SetAnchor(AnchorMode.Through);
                    break;
            }
        }
    }

    internal override void WriteTo(CommandSink sink, System.Text.StringBuilder builder)
    {
        // Opens the outer shape group and an inner destination group for the shape instructions;
        // both are closed further down.
        ConfigOption.GroupStart.AppendTo(builder);
        ConfigOption.Shape.AppendTo(builder);
        ConfigOption.GroupStart.AppendTo(builder);
        ConfigOption.Destination.AppendTo(builder);
        ConfigOption.ShapeInstructions.AppendTo(builder);
        // Child shapes skip the bounds, so their position is carried only by the offsets in
        // Properties.
        if (!HasParent())
        {
            WriteLayout(builder);
        }
        // The kind and, for text boxes, the rendered text are stored in Properties before
        // Properties is written. This way they appear in the instruction output and overwrite any
        // earlier values.
        GetProperties()[FieldIndex.ShapeType].SetValue((int)GetKind());
        if (GetKind() == ElementKind4.TextBox)
        {
            if (GetChildren().GetCount() > 0)
            {
                // Text box children are rendered into a separate builder between BeginNested and
                // EndNested. The result becomes the Text property rather than going into the main
                // output.
                System.Text.StringBuilder text = new System.Text.StringBuilder();
                sink.BeginNested();
                GetChildren().WriteTo(sink, text);
                GetProperties()[FieldIndex.Text].SetValue(text.ToString());
                sink.EndNested();
            }
        }
        GetProperties().WriteTo(builder);
        ConfigOption.GroupEnd.AppendTo(builder);
        // Group children are written straight into the main builder inside a shape-group block,
        // after the sink's state is reset.
        if (GetKind() == ElementKind4.Group && GetChildren().GetCount() > 0)
        {
            builder.Append('\n');
            ConfigOption.GroupStart.AppendTo(builder);
            ConfigOption.ShapeGroup.AppendTo(builder);
            builder.Append(' ');
            sink.BeginNested();
            sink.GetState().Reset();
            GetChildren().WriteTo(sink, builder);
            sink.EndNested();
            ConfigOption.GroupEnd.AppendTo(builder);
        }
        // Closes the outer group opened first, and the newline ends the shape.
        ConfigOption.GroupEnd.AppendTo(builder);
        builder.Append('\n');
    }
}
