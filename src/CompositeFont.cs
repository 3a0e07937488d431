using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// A Type 0 (composite) font: two bytes a character code (CID), the widths of its descendant
/// CID font, its ToUnicode map, and an installed font that stands in for its program. A code
/// that the map does not give is taken as the character of that number.
/// </summary>
internal sealed class CompositeFont : FontBase
{
    public CompositeFont(Host host, DocumentModel document, RenderOptions options) : base(host)
    {
        ArrayObject descendants = host.GetArray(ColorTables.DescendantFonts);
        Host cidFont = descendants != null && descendants.Count() > 0 ? descendants[0] as Host : null;
        if (cidFont != null)
        {
            FallbackDictionary = cidFont.GetDictionary(ColorTables.FontDescriptor);
            ReadWidths(cidFont);
        }
        ApplyMetrics(FallbackDictionary, 0.001f);
        int firstCode = 0;
        int lastCode = 0;
        CharMap = BuildCharMap(PageSource.ResolveStream(host.Get(ColorTables.ToUnicode)), ref firstCode, ref lastCode) ?? new CharacterMap();
        Program = FontSearchPaths.FindInstalled(CleanName, IsBold, IsItalic, IsSerif, IsFixedPitch);
    }

    /// <summary>
    /// The default width (DW) and the W array, whose entries are either a first code and an
    /// array of widths, or a first code, a last code and one width for them all.
    /// </summary>
    private void ReadWidths(Host cidFont)
    {
        PdfNumber defaultWidth = cidFont.GetNumber(ColorTables.DW);
        DefaultWidth = (defaultWidth == null ? 1000f : defaultWidth.FloatValue()) / 1000f;
        ArrayObject widths = cidFont.GetArray(ColorTables.W);
        int i = 0;
        while (widths != null && i + 1 < widths.Count())
        {
            int first = widths.GetNumber(i).IntValue();
            ArrayObject list = widths[i + 1] as ArrayObject;
            if (list != null)
            {
                for (int j = 0; j < list.Count(); j++) WidthCache[first + j] = list.GetNumber(j).FloatValue() / 1000f;
                i += 2;
            }
            else
            {
                if (i + 2 >= widths.Count()) break;
                int last = widths.GetNumber(i + 1).IntValue();
                float width = widths.GetNumber(i + 2).FloatValue() / 1000f;
                for (int code = first; code <= last && code - first < 65536; code++) WidthCache[code] = width;
                i += 3;
            }
        }
    }

    public override string DecodeText(byte[] bytes, out float[] advances)
    {
        StringBuilder result = new StringBuilder();
        List<float> widths = new List<float>();
        for (int i = 0; i + 1 < bytes.Length; i += 2)
        {
            int code = (bytes[i] << 8) | bytes[i + 1];
            int value = CharMap.Contains(code) ? CharMap[code] : code;
            float width = GetWidth(code, null);
            if (value > 0xFFFF)
            {
                result.Append((char)(value >> 16));
                result.Append((char)value);
                widths.Add(width);
                widths.Add(0f);
            }
            else
            {
                result.Append((char)value);
                widths.Add(width);
            }
        }
        advances = widths.ToArray();
        return result.ToString();
    }
}
