using System.Collections.Generic;

/// <summary>
/// The state of one HTML conversion: the colour table (vlf), the font table (vlg), the default
/// font (vkl), the stack of paragraph formats of the open blocks (vki), the language and code
/// page (vlx()), whether the text is in a double-byte code page (vlq), and the style sheet rules.
/// </summary>
internal sealed class ColorTable
{
    internal ConversionContext vlf = new ConversionContext();
    internal DocumentContext2 vlg = new DocumentContext2();
    internal RtfConverter.PropertyBag vkl = new RtfConverter.PropertyBag();
    internal List<ShapeFormat> vki = new List<ShapeFormat>();
    internal bool vlq;
    private readonly DocumentLocale locale = new DocumentLocale();

    /// <summary>The declarations of the style sheet, by lower-case selector.</summary>
    internal readonly Dictionary<string, string> StyleRules = new Dictionary<string, string>();

    /// <summary>The colour table (vlf).</summary>
    internal ConversionContext Colors
    {
        get { return vlf; }
    }

    /// <summary>The language and code page of the document.</summary>
    internal DocumentLocale vlx()
    {
        return locale;
    }
}

/// <summary>
/// The language (a Windows LCID), code page and font character set of a converted document.
/// </summary>
internal sealed class DocumentLocale
{
    internal int Language = 1033;
    private int codePage = 1252;
    private int charset;

    /// <summary>Sets the code page.</summary>
    internal void yno(int value)
    {
        codePage = value;
    }

    internal int yno()
    {
        return codePage;
    }

    /// <summary>Sets the font character set (\fcharset).</summary>
    internal void ynn(int value)
    {
        charset = value;
    }

    internal int ynn()
    {
        return charset;
    }
}
