/*
 * Maps PDF glyph names to Unicode values. A static table is built once from name lists, and
 * FromGlyphName looks names up in it, falling back to single characters and to the uniXXXX and
 * uXXXX hex forms. A name joined by underscores gives one value per part, and a part that fits
 * none of these makes the whole lookup return null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The Unicode values of PDF glyph names: the names of the Latin character sets, and the uniXXXX
/// and uXXXX forms.
/// </summary>
internal static class CodeMapping
{
    /// <summary>
    /// Filled only by the static constructor, and a later assignment to a name replaces an earlier
    /// one.
    /// </summary>
    private static readonly Dictionary<string, int> Names = new Dictionary<string, int>();

    static CodeMapping()
    {
        // 33 names numbered in order from 0x20, so space is 0x20, zero is 0x30 and at is 0x40.
        // Letters are not listed because FromGlyphName takes a one-character name as its own code.
        string[] ascii = ("space exclam quotedbl numbersign dollar percent ampersand quoteright parenleft parenright asterisk plus comma hyphen period slash "
            + "zero one two three four five six seven eight nine colon semicolon less equal greater question at").Split(' ');
        for (int i = 0; i < ascii.Length; i++) Names[ascii[i]] = 0x20 + i;
        string[] middle = "bracketleft backslash bracketright asciicircum underscore quoteleft".Split(' ');
        // bracketleft is 0x5B, and the count runs on to quoteleft at 0x60.
        for (int i = 0; i < middle.Length; i++) Names[middle[i]] = 0x5B + i;
        string[] end = "braceleft bar braceright asciitilde".Split(' ');
        for (int i = 0; i < end.Length; i++) Names[end[i]] = 0x7B + i;
        string[] latin1 = ("nbspace exclamdown cent sterling currency yen brokenbar section dieresis copyright ordfeminine guillemotleft logicalnot sfthyphen registered macron "
            + "degree plusminus twosuperior threesuperior acute mu paragraph periodcentered cedilla onesuperior ordmasculine guillemotright onequarter onehalf threequarters questiondown "
            + "Agrave Aacute Acircumflex Atilde Adieresis Aring AE Ccedilla Egrave Eacute Ecircumflex Edieresis Igrave Iacute Icircumflex Idieresis "
            + "Eth Ntilde Ograve Oacute Ocircumflex Otilde Odieresis multiply Oslash Ugrave Uacute Ucircumflex Udieresis Yacute Thorn germandbls "
            + "agrave aacute acircumflex atilde adieresis aring ae ccedilla egrave eacute ecircumflex edieresis igrave iacute icircumflex idieresis "
            + "eth ntilde ograve oacute ocircumflex otilde odieresis divide oslash ugrave uacute ucircumflex udieresis yacute thorn ydieresis").Split(' ');
        // 96 names in code order from 0xA0, so nbspace is 0xA0, Agrave is 0xC0 and ydieresis is
        // 0xFF.
        for (int i = 0; i < latin1.Length; i++) Names[latin1[i]] = 0xA0 + i;
        string[] others = ("quoteright 2019 quoteleft 2018 quotesingle 27 grave 60 Euro 20AC bullet 2022 quotesinglbase 201A florin 192 quotedblbase 201E "
            + "ellipsis 2026 dagger 2020 daggerdbl 2021 circumflex 2C6 perthousand 2030 Scaron 160 guilsinglleft 2039 OE 152 Zcaron 17D "
            + "quotedblleft 201C quotedblright 201D endash 2013 emdash 2014 tilde 2DC trademark 2122 scaron 161 guilsinglright 203A oe 153 "
            + "zcaron 17E Ydieresis 178 fraction 2044 fi FB01 fl FB02 ff FB00 ffi FB03 ffl FB04 dotlessi 131 Lslash 141 lslash 142 breve 2D8 "
            + "dotaccent 2D9 ring 2DA hungarumlaut 2DD ogonek 2DB caron 2C7 minus 2212").Split(' ');
        // The list holds a name and a hex value in turn. This loop runs last, so quoteright and
        // quoteleft, which also appear in the ascii list, end as 0x2019 and 0x2018.
        for (int i = 0; i + 1 < others.Length; i += 2) Names[others[i]] = int.Parse(others[i + 1], NumberStyles.HexNumber);
    }

    /// <summary>
    /// The Unicode values that a glyph name stands for, or null for a name it does not know.
    /// A suffix after a period is dropped, and parts joined by underscores give one value each.
    /// </summary>
    public static int[] FromGlyphName(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        int dot = name.IndexOf('.');
        // Only a period after the first character cuts the name. ".notdef" is looked up whole,
        // matches no branch and gives null.
        if (dot > 0) name = name.Substring(0, dot);
        List<int> values = new List<int>();
        // Example: "f_i.alt" becomes "f_i", and its parts f and i give { 0x66, 0x69 }. An empty
        // part, as in "a__b", matches nothing and makes the result null.
        foreach (string part in name.Split('_'))
        {
            int value;
            if (Names.TryGetValue(part, out value))
            {
                values.Add(value);
            }
            else if (part.Length == 1)
            {
                values.Add(part[0]);
            }
            else if (part.StartsWith("uni") && part.Length >= 7 && (part.Length - 3) % 4 == 0)
            {
                // Four hex digits per value, so "uni00410042" gives 0x41 and then 0x42.
                for (int i = 3; i < part.Length; i += 4)
                {
                    if (!int.TryParse(part.Substring(i, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value)) return null;
                    values.Add(value);
                }
            }
            else if (part.StartsWith("u") && part.Length >= 5 && part.Length <= 7
                && int.TryParse(part.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
            {
                // "u" followed by 4 to 6 hex digits is one value, so "u1F600" gives 0x1F600.
                values.Add(value);
            }
            else
            {
                return null;
            }
        }
        return values.ToArray();
    }
}
