using System.Collections.Generic;

/// <summary>
/// One parsed HTML tag: which element it is (jxv), whether it opens or closes it, its attributes
/// (jxs) and CSS declarations (jxt), whether it is hidden (jxx), and the paragraph format in
/// effect for it (Style).
/// </summary>
internal sealed class ElementList2
{
    internal List<HtmlToken> jxs = new List<HtmlToken>();
    internal List<HtmlToken> jxt = new List<HtmlToken>();
    internal TagKind jxv = TagKind.Unknown;
    internal ResultFlag jxx = ResultFlag.Visible;
    internal ClosingStyle Closing = ClosingStyle.Open;
    internal ShapeFormat Style = new ShapeFormat();

    /// <summary>The attributes (jxs).</summary>
    internal List<HtmlToken> Attributes
    {
        get { return jxs; }
    }

    /// <summary>The CSS declarations (jxt).</summary>
    internal List<HtmlToken> Styles
    {
        get { return jxt; }
    }

    /// <summary>The element (jxv).</summary>
    internal TagKind Kind
    {
        get { return jxv; }
        set { jxv = value; }
    }

    /// <summary>The last attribute of that kind (a later one overrides), or null.</summary>
    internal HtmlToken GetAttribute(HtmlToken.NodeType kind)
    {
        return FindLast(jxs, kind);
    }

    /// <summary>The last CSS declaration of that kind, or null.</summary>
    internal HtmlToken GetStyle(HtmlToken.NodeType kind)
    {
        return FindLast(jxt, kind);
    }

    private static HtmlToken FindLast(List<HtmlToken> tokens, HtmlToken.NodeType kind)
    {
        for (int i = tokens.Count - 1; i >= 0; i--)
        {
            if (tokens[i].mpl == kind)
            {
                return tokens[i];
            }
        }
        return null;
    }

    /// <summary>Empties the element for the next tag.</summary>
    internal void Clear()
    {
        jxs.Clear();
        jxt.Clear();
        jxv = TagKind.Unknown;
        jxx = ResultFlag.Visible;
        Closing = ClosingStyle.Open;
    }
}
