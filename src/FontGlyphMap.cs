/*
 * Maps single-byte font codes to Unicode values and decodes byte strings into text with
 * per-character widths. The constructor creates an empty CharMap and fetches a fallback dictionary
 * from the host, which ReadWidths consults for MissingWidth. LoadFeatures fills CharMap from the
 * Encoding entry, using a base table plus any Differences. LoadLookupTable then overwrites
 * whichever codes the ToUnicode map supplies, so whichever runs last wins for shared codes.
 * DecodeText reads CharMap and the widths that ReadWidths stored.
 */
using System;
using System.Collections.Generic;
using System.Text;

class FontGlyphMap : FontBase
{
    internal FontGlyphMap(Host host)
        : base(host)
    {
        CharMap = new CharacterMap();
        FallbackDictionary = host.GetDictionary(ColorTables.FontDescriptor);
    }

    /// <summary>
    /// Each value is converted through ByteConverter2; a one-byte result is stored as is and two
    /// bytes combine little-endian, so {0x41, 0x02} gives 0x0241. A null or empty result leaves the
    /// entry unchanged.
    /// </summary>
    protected void ApplyReplacements(String differences)
    {
        int[] keys = CharMap.GetKeys();
        int j = 0;
        while (j < keys.Length)
        {
            char c = (char)CharMap[keys[j]];
            byte[] b = ByteConverter2.Convert(c, differences);
            if (b != null && b.Length != 0)
            {
                CharMap[keys[j]] = (b.Length == 1) ? b[0] : (b[0] + (b[1] << 8));
            }
            j++;
        }
    }

    /// <summary>
    /// Null, empty or StandardEncoding share one table, three other known names each pick their
    /// own, and any other name is decoded and used directly as the conversion name.
    /// </summary>
    protected virtual void ReadEncoding(ColorTables encoding)
    {
        String baseEncoding = null;

        if (encoding == null || encoding.GetLength() == 0 || ColorTables.StandardEncoding.Equals(encoding))
        {
            baseEncoding = StringTable.GetString2(1268145309);
        }
        else if (ColorTables.WinAnsiEncoding.Equals(encoding))
        {
            baseEncoding = StringTable.GetString2(1268145286);
        }
        else if (ColorTables.MacRomanEncoding.Equals(encoding))
        {
            baseEncoding = StringTable.GetString2(1268145263);
        }
        else if (ColorTables.MacExpertEncoding.Equals(encoding))
        {
            baseEncoding = StringTable.GetString2(1268145233);
        }
        else
        {
            baseEncoding = ColorTables.DecodeName(encoding.ToString());
        }

        // Initialize the encoding with the built in encoding.
        byte[] shortTypeBuiltin = new byte[256];
        for (int j = 0; j < 256; j++)
        {
            shortTypeBuiltin[j] = (byte)j;
        }
        // Converting the identity bytes 0..255 yields the character for each code in order; the
        // result needs at least 256 characters for the loop below.
        String baseEncodingName = ByteConverter2.Convert(shortTypeBuiltin, baseEncoding);
        char[] baseEncodingChars = baseEncodingName.ToCharArray();


        for (int j = 0; j < 256; j++)
        {
            CharMap[j] = baseEncodingChars[j];
        }
    }

    /// <summary>
    /// A number sets the current code and each following name fills it and advances. For example,
    /// [32 /space /A 65 /B] maps 32, 33 and 65. An unresolved name still advances the code.
    /// </summary>
    protected virtual void ReadDifferences(ArrayObject differences)
    {
        int currentNumber = 0;
        for (int j = 0; j < differences.Count(); j++)
        {
            ColorImage obj = differences[j];
            if (obj.IsNumber())
            {
                currentNumber = ((PdfNumber)obj).IntValue();
            }
            else
            {
                int[] c = CodeMapping.FromGlyphName(ColorTables.DecodeName(((ColorTables)obj).ToString()));
                if (c != null && c.Length != 0)
                {
                    // Only the first code point of a multi-value glyph result is kept.
                    CharMap[currentNumber] = c[0];
                }
                currentNumber++;
            }
        }
    }

    /// <summary>
    /// Returns false with CharMap untouched when there is no Encoding entry, otherwise true.
    /// </summary>
    protected Boolean LoadFeatures()
    {
        ColorImage enc = PageSource.Resolve(Dictionary.Get(ColorTables.Encoding));
        if (enc == null)
        {
            return false;
        }

        if (enc.IsName())
        {
            ReadEncoding(enc as ColorTables);
        }
        else
        {
            Host encDic = (Host)enc;
            // The base table goes in first because Differences overwrite only the codes they list.
            ReadEncoding((ColorTables)PageSource.Resolve(encDic.Get(ColorTables.BaseEncoding)));

            ArrayObject differences = encDic.GetArray(ColorTables.Differences);
            if (differences != null)
            {
                ReadDifferences(differences);
            }
        }

        return true;
    }

    protected Boolean LoadLookupTable()
    {
        ContentStream toUnicode = (ContentStream)PageSource.ResolveStream(Dictionary.Get(ColorTables.ToUnicode));
        int firstCode = 0;
        int lastCode = 0;
        CharacterMap map = BuildCharMap(toUnicode, ref firstCode, ref lastCode);
        if (map != null)
        {
            int[] keys = map.GetKeys();
            for (int j = 0; j < keys.Length; j++)
            {
                int value = map[keys[j]];
                CharMap[keys[j]] = value;
            }
            return true;
        }

        return false;
    }

    /// <summary>
    /// Widths entry wk goes to code FirstChar+wk: FirstChar 32, scale 0.001 and entry 1 = 500 give
    /// WidthCache[33] = 0.5. LastChar must be present but the count comes from the array.
    /// </summary>
    protected virtual void ReadWidths(float scale)
    {
        ArrayObject wd = Dictionary.GetArray(ColorTables.Widths);
        PdfNumber firstchar = Dictionary.GetNumber(ColorTables.FirstChar);
        PdfNumber lastchar = Dictionary.GetNumber(ColorTables.LastChar);

        if (FallbackDictionary != null)
        {
            PdfNumber missingWidth = FallbackDictionary.GetNumber(ColorTables.MissingWidth);
            if (missingWidth != null)
                DefaultWidth = missingWidth.IntValue() * scale;
        }

        if (wd != null && firstchar != null && lastchar != null)
        {
            int s = firstchar.IntValue();
            for (int wk = 0; wk < wd.Count(); wk++)
            {
                WidthCache[s + wk] = wd.GetNumber(wk).FloatValue() * scale;
            }
        }
    }

    /// <summary>
    /// Each byte is one code, and values up to 0xFFFF become one char. Larger values hold two
    /// UTF-16 units, high and low 16 bits, so widths stay one per char. A valid surrogate pair gets
    /// [w, 0], for example 0xD83DDE00 gives D83D and DE00. Any other pair gets [w/2, w/2].
    /// </summary>
    public override String DecodeText(byte[] bytes, out float[] widths)
    {
        StringBuilder result = new StringBuilder();

        List<float> renderWidths = new List<float>();
        for (int i = 0; i < bytes.Length; i++)
        {
            int scalarValue = CharMap[(int)bytes[i]];
            float w = GetWidth((int)bytes[i], scalarValue);
            if (scalarValue >= char.MinValue && scalarValue <= char.MaxValue)
            {
                result.Append((char)scalarValue);
                renderWidths.Add(w);
            }
            else
            {
                char lead = (char)(scalarValue >> 16);
                char trail = (char)scalarValue;
                if(char.IsHighSurrogate(lead) && char.IsLowSurrogate(trail))
                {
                    renderWidths.Add(w);
                    renderWidths.Add(0);
                }
                else
                {
                    renderWidths.Add(w / 2);
                    renderWidths.Add(w / 2);
                }

                result.Append(lead);
                result.Append(trail);
            }
        }

        widths = renderWidths.ToArray();

        return result.ToString();
    }
}
