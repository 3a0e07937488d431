/*
 * Holds the numbering of one HTML list level and turns an item number into its label. ReadFrom
 * fills it from an element's attributes and styles: it picks a default label style from Category
 * and Ordinal, lets the type attribute and then the ListStyleType style override it, takes the
 * start attribute for ordered lists, and last, when an MsoList style is present, reads the level,
 * start value and bullet text and may replace the style with one detected from that text. WriteTo
 * then writes a label for an item number into a text buffer, shifted by Offset. ReadFrom reads
 * Category and Ordinal but never sets them, so they must be set before it is called.
 */
using System;
using System.Text;

/// <summary>
/// Numbering of a list: label style, start values and how the label is written.
/// </summary>
internal sealed partial class NumberingInfo
{
    /// <summary>
    /// Parsed from the MsoList style; WriteTo also uses it as the item number when no token is
    /// given.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private int level;
    /// <summary>
    /// Picks the default bullet of an unordered list in ReadFrom: 1 gives disc, 2 circle, any other
    /// value square.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private int ordinal;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private TagKind category;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private NumberStyle format;
    /// <summary>
    /// WriteTo adds Offset minus 1 to the item number, so the default 1 leaves it unchanged and an
    /// offset of 5 turns item 1 into 5.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private int? offset;
    /// <summary>
    /// Cleared whenever ReadFrom detects a label style from the bullet text.
    /// </summary>
    private string text;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private ShapeFormat style;
    /// <summary>
    /// Set to true only when ReadFrom detects a style from MsoList bullet text; the constructor
    /// starts it false.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool enabled;
    /// <summary>
    /// Read from the MsoListStart style; WriteTo does not use it.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private int? startValue;

    /// <summary>
    /// Defaults describe an unordered list with disc bullets, level 0 and an offset of 1 that
    /// leaves numbers unchanged.
    /// </summary>
    internal NumberingInfo()
    {
        Level(0);
        Offset(1);
        Ordinal(1);
        Category(TagKind.Ul);
        Format(NumberStyle.Disc);
        Text(null);
        StartValue(null);
        Style(new ShapeFormat());
        Enabled(false);
    }

    public void Level(int value) => level = value;
    public int Level() => level;

    public void Ordinal(int value) => ordinal = value;
    public int Ordinal() => ordinal;

    public void Category(TagKind value) => category = value;
    public TagKind Category() => category;

    public void Format(NumberStyle value) => format = value;
    public NumberStyle Format() => format;

    public void Offset(int? value) => offset = value;
    public int? Offset() => offset;

    public void Style(ShapeFormat value) => style = value;
    public ShapeFormat Style() => style;

    public void Enabled(bool value) => enabled = value;
    public bool Enabled() => enabled;

    internal void Text(string value) => text = value;
    internal string Text() => text;

    internal void StartValue(int? value) => startValue = value;
    internal int? StartValue() => startValue;

    public void ReadFrom(ElementList2 elements)
    {
        // The style is copied before any other step, whatever the category.
        Style(elements.Style);

        // An ordered list starts as decimal whatever its Ordinal.
        if (Category() == TagKind.Ol)
        {
            Format(NumberStyle.Decimal);
        }
        else if (Ordinal() == 1)
        {
            Format(NumberStyle.Disc);
        }
        else if (Ordinal() == 2)
        {
            Format(NumberStyle.Circle);
        }
        else
        {
            Format(NumberStyle.Square);
        }

        // All four lookups are made up front and any of them may be null; the branches below skip
        // the missing ones.
        HtmlToken typeAttribute = elements.GetAttribute(HtmlToken.NodeType.TypeAttribute);
        HtmlToken listStyle = elements.GetStyle(HtmlToken.NodeType.ListStyleType);
        HtmlToken startAttribute = elements.GetAttribute(HtmlToken.NodeType.StartAttribute);
        HtmlToken msoList = elements.GetStyle(HtmlToken.NodeType.MsoList);

        // For unordered lists the type attribute is compared ignoring case, and the style is
        // applied after it, so the style wins when both match; a value that matches nothing leaves
        // the format as it was.
        if (Category() == TagKind.Ul)
        {
            if (typeAttribute != null)
            {
                if (typeAttribute.Value.CompareIgnoreCase(StringTable.GetString2(1267907856)) == 0)
                {
                    Format(NumberStyle.None);
                }
                else if (typeAttribute.Value.CompareIgnoreCase(StringTable.GetString2(1267852476)) == 0)
                {
                    Format(NumberStyle.Disc);
                }
                else if (typeAttribute.Value.CompareIgnoreCase(StringTable.GetString2(1267852457)) == 0)
                {
                    Format(NumberStyle.Circle);
                }
                else if (typeAttribute.Value.CompareIgnoreCase(StringTable.GetString2(1267823617)) == 0)
                {
                    Format(NumberStyle.Square);
                }
            }

            if (listStyle != null)
            {
                if (listStyle.Value.CompareIgnoreCase(StringTable.GetString2(1267907856)) == 0)
                {
                    Format(NumberStyle.None);
                }
                else if (listStyle.Value.CompareIgnoreCase(StringTable.GetString2(1267852476)) == 0)
                {
                    Format(NumberStyle.Disc);
                }
                else if (listStyle.Value.CompareIgnoreCase(StringTable.GetString2(1267852457)) == 0)
                {
                    Format(NumberStyle.Circle);
                }
                else if (listStyle.Value.CompareIgnoreCase(StringTable.GetString2(1267823617)) == 0)
                {
                    Format(NumberStyle.Square);
                }
                else if (listStyle.Value.CompareIgnoreCase(StringTable.GetString2(1267804991)) == 0)
                {
                    // Inherit can come only from the style, not from the type attribute.
                    Format(NumberStyle.Inherit);
                }
            }
        }
        else if (Category() == TagKind.Ol)
        {
            // Here the type attribute is compared with CompareOrdinal, so case matters, unlike the
            // unordered branch; the lower and upper variants of Roman and alphabetic styles are
            // told apart this way.
            if (typeAttribute != null)
            {
                if (typeAttribute.Value.CompareOrdinal(StringTable.GetString2(1267921353)) == 0)
                {
                    Format(NumberStyle.LowerRoman);
                }
                else if (typeAttribute.Value.CompareOrdinal(StringTable.GetString2(1267852452)) == 0)
                {
                    Format(NumberStyle.UpperRoman);
                }
                else if (typeAttribute.Value.CompareOrdinal(StringTable.GetString2(1267809046)) == 0)
                {
                    Format(NumberStyle.LowerAlpha);
                }
                else if (typeAttribute.Value.CompareOrdinal(StringTable.GetString2(1267852444)) == 0)
                {
                    Format(NumberStyle.UpperAlpha);
                }
                else if (typeAttribute.Value.CompareOrdinal(StringTable.GetString2(1267943416)) == 0)
                {
                    Format(NumberStyle.Decimal);
                }
            }

            // Applied after the type attribute, so a matching style overrides it.
            if (listStyle != null)
            {
                if (listStyle.Value.CompareIgnoreCase(StringTable.GetString2(1267907856)) == 0)
                {
                    Format(NumberStyle.None);
                }
                else if (listStyle.Value.CompareIgnoreCase(StringTable.GetString2(1267852436)) == 0)
                {
                    Format(NumberStyle.Armenian);
                }
                else if (listStyle.Value.CompareIgnoreCase(StringTable.GetString2(1267762593)) == 0)
                {
                    Format(NumberStyle.Decimal);
                }
                else if (listStyle.Value.CompareIgnoreCase(StringTable.GetString2(1267852421)) == 0)
                {
                    Format(NumberStyle.DecimalLeadingZero);
                }
                else if (listStyle.Value.CompareIgnoreCase(StringTable.GetString2(1267852386)) == 0)
                {
                    Format(NumberStyle.Georgian);
                }
                else if (listStyle.Value.CompareIgnoreCase(StringTable.GetString2(1267852371)) == 0)
                {
                    Format(NumberStyle.LowerAlpha);
                }
                else if (listStyle.Value.CompareIgnoreCase(StringTable.GetString2(1267852353)) == 0)
                {
                    Format(NumberStyle.LowerGreek);
                }
                else if (listStyle.Value.CompareIgnoreCase(StringTable.GetString2(1267852343)) == 0)
                {
                    Format(NumberStyle.LowerLatin);
                }
                else if (listStyle.Value.CompareIgnoreCase(StringTable.GetString2(1267852325)) == 0)
                {
                    Format(NumberStyle.LowerRoman);
                }
                else if (listStyle.Value.CompareIgnoreCase(StringTable.GetString2(1267852299)) == 0)
                {
                    Format(NumberStyle.UpperAlpha);
                }
                else if (listStyle.Value.CompareIgnoreCase(StringTable.GetString2(1267852793)) == 0)
                {
                    Format(NumberStyle.UpperLatin);
                }
                else if (listStyle.Value.CompareIgnoreCase(StringTable.GetString2(1267852783)) == 0)
                {
                    Format(NumberStyle.UpperRoman);
                }
                else if (listStyle.Value.CompareIgnoreCase(StringTable.GetString2(1267804991)) == 0)
                {
                    Format(NumberStyle.Inherit);
                }
            }

            // Read only for ordered lists; the token's number is cast to int, which drops any
            // fraction.
            if (startAttribute != null)
            {
                Offset((int)startAttribute.Number);
            }
        }

        // MsoList is handled last, so a style detected here overrides everything set above.
        if (msoList != null)
        {
            Level(Checksums.ParseLevel(msoList.Value));
            HtmlToken startToken = elements.GetStyle(HtmlToken.NodeType.MsoListStart);

            if (startToken != null)
            {
                StartValue((int)startToken.Number);
            }

            string bullet = Checksums.ParseBulletText(msoList.Value);
            NumberStyle detected = NumberStyle.Unknown;
            var builder = new StringBuilder();

            // Every character at or below the space character is dropped, so spacing around the
            // bullet doesn't change the length tests below.
            foreach (char c in bullet)
            {
                if (c > ' ')
                {
                    builder.Append(c);
                }
            }

            bullet = builder.ToString();
            int number = 0;

            // A single character maps to disc for three code points, circle for 'o' and square for
            // two more; any other character leaves the style Unknown.
            if (bullet.Length == 1)
            {
                if (bullet[0] == 183 || bullet[0] == 61623 || bullet[0] == 149)
                {
                    detected = NumberStyle.Disc;
                }
                else if (bullet[0] == 'o')
                {
                    detected = NumberStyle.Circle;
                }
                else if (bullet[0] == 167 || bullet[0] == 61607)
                {
                    detected = NumberStyle.Square;
                }
            }
            else if (bullet.Length > 1 && bullet.EndsWith(StringTable.GetString2(1267862275)))
            {
                // A longer bullet ending in the suffix from the string table is read as a number
                // label once its trailing dots are trimmed.
                var roman = new RomanNumeral();
                string label = bullet.TrimEnd(new char[] { '.' });

                // Digits are tried first: a label "12" gives Decimal with number 12.
                if (int.TryParse(label, out number))
                {
                    detected = NumberStyle.Decimal;
                }
                else if (label.Length > 0)
                {
                    // The Roman test comes before the letter tests, so any label it accepts counts
                    // as Roman; the case of its first character picks lower or upper.
                    if (roman.IsRomanNumeral(label))
                    {
                        number = roman.FromRoman(label);
                        detected = char.IsLower(label[0]) ? NumberStyle.LowerRoman : NumberStyle.UpperRoman;
                    }
                    else if (char.IsLetter(bullet[0]) && char.IsLower(bullet[0]))
                    {
                        // Only the first character counts: "c" gives 3.
                        detected = NumberStyle.LowerAlpha;
                        number = bullet[0] - 'a' + 1;
                    }
                    else if (char.IsLetter(bullet[0]) && char.IsUpper(bullet[0]))
                    {
                        detected = NumberStyle.UpperAlpha;
                        number = bullet[0] - 'A' + 1;
                    }
                }
            }

            // When nothing was detected, the format from the earlier steps, Text and Enabled all
            // stay as they were.
            if (detected != NumberStyle.Unknown)
            {
                Format(detected);

                // Zero means no number was found (a single-character bullet, or a label "0"), so
                // the current offset is kept.
                if (number != 0)
                {
                    Offset(number);
                }

                Text(null);
                Enabled(true);
            }
        }
    }

    public int WriteTo(TextBuffer2 buffer, HtmlToken token, bool ignoreToken)
    {
        // The buffer is reset first, so it holds only this label afterwards.
        buffer.Reset();
        int number = Level();

        // The token's number replaces Level unless the caller asks for it to be ignored.
        if (token != null && !ignoreToken)
        {
            number = (int)token.Number;
        }

        if (Offset().HasValue)
        {
            // With an offset of 5 and token number 2 the label number becomes 2 + 4 = 6.
            number += Offset().Value - 1;
        }

        if (Format() == NumberStyle.Decimal)
        {
            buffer.Write(string.Format(StringTable.GetString2(1267852765), (object)number));
        }
        else if (Format() == NumberStyle.DecimalLeadingZero)
        {
            buffer.Write(string.Format(StringTable.GetString2(1267852745), (object)number));
        }
        else if (Format() == NumberStyle.LowerAlpha || Format() == NumberStyle.LowerLatin)
        {
            // Numbers outside 1 to 26 fall back to 1, so 27 is written as 'a' and 1 is returned.
            if (number < 1 || number > 26)
            {
                number = 1;
            }

            // The letter is written as one byte, one character from 'a'.
            buffer.Write((byte)('a' + number - 1));
        }
        else if (Format() == NumberStyle.UpperAlpha || Format() == NumberStyle.UpperLatin)
        {
            if (number < 1 || number > 26)
            {
                number = 1;
            }

            buffer.Write((byte)('A' + number - 1));
        }
        else if (Format() == NumberStyle.LowerRoman)
        {
            // Only 1 to 20 have Roman labels here; anything else is written as the label for 1.
            if (number < 1 || number > 20)
            {
                number = 1;
            }

            switch (number)
            {
                case 1: buffer.Write(StringTable.GetString2(1267921353)); break;
                case 2: buffer.Write(StringTable.GetString2(1267852740)); break;
                case 3: buffer.Write(StringTable.GetString2(1267852723)); break;
                case 4: buffer.Write(StringTable.GetString2(1267852713)); break;
                case 5: buffer.Write(StringTable.GetString2(1267922050)); break;
                case 6: buffer.Write(StringTable.GetString2(1267852704)); break;
                case 7: buffer.Write(StringTable.GetString2(1267852703)); break;
                case 8: buffer.Write(StringTable.GetString2(1267852693)); break;
                case 9: buffer.Write(StringTable.GetString2(1267852674)); break;
                case 10: buffer.Write(StringTable.GetString2(1267913200)); break;
                case 11: buffer.Write(StringTable.GetString2(1267858625)); break;
                case 12: buffer.Write(StringTable.GetString2(1267852665)); break;
                case 13: buffer.Write(StringTable.GetString2(1267852663)); break;
                case 14: buffer.Write(StringTable.GetString2(1267852652)); break;
                case 15: buffer.Write(StringTable.GetString2(1267852634)); break;
                case 16: buffer.Write(StringTable.GetString2(1267852625)); break;
                case 17: buffer.Write(StringTable.GetString2(1267852623)); break;
                case 18: buffer.Write(StringTable.GetString2(1267852612)); break;
                case 19: buffer.Write(StringTable.GetString2(1267852592)); break;
                case 20: buffer.Write(StringTable.GetString2(1267852590)); break;
            }
        }
        else if (Format() == NumberStyle.UpperRoman)
        {
            // The same range and fallback as the lower-case Roman branch.
            if (number < 1 || number > 20)
            {
                number = 1;
            }

            switch (number)
            {
                case 1: buffer.Write(StringTable.GetString2(1267852452)); break;
                case 2: buffer.Write(StringTable.GetString2(1267852581)); break;
                case 3: buffer.Write(StringTable.GetString2(1267852572)); break;
                case 4: buffer.Write(StringTable.GetString2(1267852554)); break;
                case 5: buffer.Write(StringTable.GetString2(1267852545)); break;
                case 6: buffer.Write(StringTable.GetString2(1267853049)); break;
                case 7: buffer.Write(StringTable.GetString2(1267853040)); break;
                case 8: buffer.Write(StringTable.GetString2(1267853038)); break;
                case 9: buffer.Write(StringTable.GetString2(1267853019)); break;
                case 10: buffer.Write(StringTable.GetString2(1267942975)); break;
                case 11: buffer.Write(StringTable.GetString2(1267853010)); break;
                case 12: buffer.Write(StringTable.GetString2(1267853001)); break;
                case 13: buffer.Write(StringTable.GetString2(1267852999)); break;
                case 14: buffer.Write(StringTable.GetString2(1267852988)); break;
                case 15: buffer.Write(StringTable.GetString2(1267852970)); break;
                case 16: buffer.Write(StringTable.GetString2(1267852961)); break;
                case 17: buffer.Write(StringTable.GetString2(1267852959)); break;
                case 18: buffer.Write(StringTable.GetString2(1267852948)); break;
                case 19: buffer.Write(StringTable.GetString2(1267852928)); break;
                case 20: buffer.Write(StringTable.GetString2(1267852926)); break;
            }
        }
        else if (Format() != NumberStyle.None)
        {
            // Every other style except None, such as Disc, Square, Georgian or Inherit, writes the
            // number in digits; None writes nothing.
            buffer.Write(number.ToString());
        }

        // The returned number includes the offset and any fallback to 1, not the caller's original
        // value.
        return number;
    }
}
