using System.Globalization;

/// <summary>
/// One formatting property of an HTML element, from an attribute or a CSS declaration: its name
/// (mpm), its value text (mpn), what it is (mpl), the class of value it takes (mpq), and the value
/// read as a number (mpo) with its unit (mpp), or as an alignment (mpr).
/// </summary>
internal sealed class HtmlToken
{
    /// <summary>The properties the converter reads.</summary>
    internal enum NodeType
    {
        Unknown = 0,
        Align,
        Alt,
        Background,
        BackgroundColor,
        BgColor,
        Border,
        BorderBottomColor,
        BorderBottomStyle,
        BorderBottomWidth,
        BorderCollapse,
        BorderColor,
        BorderLeftColor,
        BorderLeftStyle,
        BorderLeftWidth,
        BorderRightColor,
        BorderRightStyle,
        BorderRightWidth,
        BorderStyle,
        BorderTopColor,
        BorderTopStyle,
        BorderTopWidth,
        CellPadding,
        CellSpacing,
        Clear,
        ColSpan,
        Color,
        Data,
        Direction,
        Display,
        Face,
        Float,
        FontFamily,
        FontSize,
        FontStyle,
        FontVariant,
        FontWeight,
        Height,
        LineHeight,
        ListStyleType,
        Margin,
        MarginBottom,
        MarginLeft,
        MarginRight,
        MarginTop,
        MaxHeight,
        MaxWidth,
        MinHeight,
        MinWidth,
        MsoList,
        MsoListStart,
        NoWrap,
        Padding,
        PaddingBottom,
        PaddingLeft,
        PaddingRight,
        PaddingTop,
        PageBreakAfter,
        PageBreakBefore,
        PageBreakInside,
        RowSpan,
        Rules,
        Size,
        Src,
        StartAttribute,
        StyleHeight,
        StyleWidth,
        TextAlign,
        TextDecoration,
        TextIndent,
        TextTransform,
        TypeAttribute,
        VAlign,
        VerticalAlign,
        WhiteSpace,
        Width
    }

    internal TextBuffer2 mpm = new TextBuffer2(32);
    internal TextBuffer2 mpn = new TextBuffer2(32);
    internal NodeType mpl = NodeType.Unknown;
    internal NodeFlags mpq = NodeFlags.Empty;
    internal float mpo = -1f;
    internal HorizontalAlign mpp = HorizontalAlign.Absolute;
    internal RtfConverter.Anchor mpr = RtfConverter.Anchor.Undefined;

    internal NodeType Kind
    {
        get { return mpl; }
        set { mpl = value; }
    }

    /// <summary>The value text (mpn).</summary>
    internal TextBuffer2 Text
    {
        get { return mpn; }
    }

    /// <summary>The value text (mpn).</summary>
    internal TextBuffer2 Value
    {
        get { return mpn; }
    }

    internal float Number
    {
        get { return mpo; }
        set { mpo = value; }
    }

    internal HorizontalAlign Unit
    {
        get { return mpp; }
        set { mpp = value; }
    }

    internal RtfConverter.Anchor Alignment
    {
        get { return mpr; }
        set { mpr = value; }
    }

    /// <summary>Takes over the value and value class of source (not its name or kind).</summary>
    internal void mps(HtmlToken source)
    {
        mpn.akku();
        mpn.wsw(source.mpn);
        mpq = source.mpq;
        mpo = source.mpo;
        mpp = source.mpp;
        mpr = source.mpr;
    }

    /// <summary>
    /// Adds the property name = value to the element: the name is classified, the value read as a
    /// number with its unit; CSS declarations go to jxt, attributes to jxs.
    /// </summary>
    internal void mps(string name, ref ElementList2 element, TextBuffer2 value, MatchMode mode)
    {
        Fill(name, value);
        ReadNumber(value);
        Add(ref element, mode);
    }

    /// <summary>
    /// Adds a colour property: as mps(name, element, value, mode), with the value's index in the
    /// colour table as its number.
    /// </summary>
    internal void mps(string name, ref ElementList2 element, TextBuffer2 value, MatchMode mode, ConversionContext colors)
    {
        Fill(name, value);
        mpo = Checksums.ResolveColor(value, colors);
        mpp = HorizontalAlign.Absolute;
        Add(ref element, mode);
    }

    private void Fill(string name, TextBuffer2 value)
    {
        mpm.akku();
        mpm.wsw(name);
        RuleParser.ClassifyToken(mpm, ref mpl, ref mpq);
        mpn.akku();
        mpn.wsw(value);
    }

    private void Add(ref ElementList2 element, MatchMode mode)
    {
        if (mode == MatchMode.Style)
        {
            element.jxt.Add(this);
        }
        else
        {
            element.jxs.Add(this);
        }
    }

    /// <summary>
    /// Reads a number and its unit: "50%" is a percentage, "12pt" points, anything else (pixels,
    /// a bare number) a fixed length. A value that is no number leaves mpo at -1.
    /// </summary>
    private void ReadNumber(TextBuffer2 value)
    {
        string text = value.akkw().Trim();
        int end = 0;
        while (end < text.Length && (char.IsDigit(text[end]) || text[end] == '.' || (end == 0 && (text[end] == '-' || text[end] == '+'))))
        {
            end++;
        }
        float number;
        if (end == 0 || !float.TryParse(text.Substring(0, end), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
        {
            return;
        }
        mpo = number;
        string unit = text.Substring(end).Trim().ToLowerInvariant();
        if (unit == "%")
        {
            mpp = HorizontalAlign.Percent;
        }
        else if (unit == "pt")
        {
            mpp = HorizontalAlign.Points;
        }
        else
        {
            mpp = HorizontalAlign.Absolute;
        }
    }

    /// <summary>
    /// Reads a style attribute: each "name: value" declaration of the text goes through the rule
    /// parser as a CSS declaration. False when the text holds no declaration.
    /// </summary>
    internal static bool mps(TextBuffer2 text, ref ElementList2 element, ref ColorTable table)
    {
        return ApplyDeclarations(text, ref element, ref table);
    }

    /// <summary>
    /// Reads a class or id attribute: the declarations of the style sheet rules for that name
    /// (".name", "#name" or "tag.name") are applied to the element. False when no rule matches.
    /// </summary>
    internal static bool mpt(TextBuffer2 text, ref ElementList2 element, ref ColorTable table)
    {
        bool found = false;
        foreach (string name in text.akkw().Split(new char[] { ' ', '\t', '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries))
        {
            foreach (string selector in new string[] { "." + name, "#" + name, element.jxv.ToString().ToLowerInvariant() + "." + name })
            {
                string declarations;
                if (table.StyleRules.TryGetValue(selector.ToLowerInvariant(), out declarations))
                {
                    found |= ApplyDeclarations(new TextBuffer2(declarations), ref element, ref table);
                }
            }
        }
        return found;
    }

    private static bool ApplyDeclarations(TextBuffer2 text, ref ElementList2 element, ref ColorTable table)
    {
        bool any = false;
        int position = 0;
        while (position < text.wsu)
        {
            int colon = position;
            while (colon < text.wsu && text.wst[colon] != (byte)':' && text.wst[colon] != (byte)';')
            {
                colon++;
            }
            if (colon >= text.wsu || text.wst[colon] == (byte)';')
            {
                position = colon + 1;
                continue;
            }
            TextBuffer2 name = new TextBuffer2(32);
            for (int i = position; i < colon; i++)
            {
                byte b = text.wst[i];
                if (b > (byte)' ')
                {
                    name.wsw(b >= (byte)'A' && b <= (byte)'Z' ? (byte)(b + 32) : b);
                }
            }
            int end = colon + 1;
            while (end < text.wsu && text.wst[end] != (byte)';')
            {
                end++;
            }
            // The value is handed over as the macro text: the rule reads its tokens from it.
            TextBuffer2 macro = new TextBuffer2(end - colon);
            macro.wsw(text, colon + 1, end - colon - 1);
            int pointer = 0;
            TextBuffer2 value = new TextBuffer2(32);
            if (name.wsu > 0 && RuleParser.MatchRule(name, value, macro, ref pointer, ref element, MatchMode.Style, ref table))
            {
                any = true;
            }
            position = end + 1;
        }
        return any;
    }
}
