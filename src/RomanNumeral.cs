/*
 * Converts between integers and numeral strings built from seven symbols, with values 1000, 500,
 * 100, 50, 10, 5 and 1. The constructor fills Entries, which FromRoman searches to turn each
 * character into a value and a rank. ToRoman instead works by recursive subtraction against a
 * fixed ladder of values, and IsRomanNumeral checks characters only.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

internal sealed partial class RomanNumeral
{
    public sealed partial class RomanSymbol
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string symbol;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int value;

        /// <summary>
        /// A power of ten and its five-fold share a rank. FromRoman treats a pair as subtractive
        /// when the first symbol's rank is exactly one below the next symbol's.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int rank;
    }

    /// <summary>
    /// Held in descending value order, filled once by the constructor and searched by FromRoman.
    /// </summary>
    public List<RomanNumeral.RomanSymbol> Entries;

    public RomanNumeral()
    {
        var list = new List<RomanNumeral.RomanSymbol>();
        var _list = list;
        var item = new RomanNumeral.RomanSymbol();
        item.SetSymbol(((StringTable.GetString2(1268152062))));
        item.SetValue(1000);
        item.SetRank(4);
        _list.Add(item);
        var _list2 = list;
        var item2 = new RomanNumeral.RomanSymbol();
        item2.SetSymbol(((StringTable.GetString2(1268153367))));
        item2.SetValue(500);
        item2.SetRank(4);
        _list2.Add(item2);
        var _list3 = list;
        var item3 = new RomanNumeral.RomanSymbol();
        item3.SetSymbol(((StringTable.GetString2(1267962729))));
        item3.SetValue(100);
        item3.SetRank(3);
        _list3.Add(item3);
        var _list4 = list;
        var item4 = new RomanNumeral.RomanSymbol();
        item4.SetSymbol(((StringTable.GetString2(1267962695))));
        item4.SetValue(50);
        item4.SetRank(3);
        _list4.Add(item4);
        var _list5 = list;
        var item5 = new RomanNumeral.RomanSymbol();
        item5.SetSymbol(((StringTable.GetString2(1267942975))));
        item5.SetValue(10);
        item5.SetRank(2);
        _list5.Add(item5);
        var _list6 = list;
        var item6 = new RomanNumeral.RomanSymbol();
        item6.SetSymbol(((StringTable.GetString2(1267852545))));
        item6.SetValue(5);
        item6.SetRank(2);
        _list6.Add(item6);
        var _list7 = list;
        var item7 = new RomanNumeral.RomanSymbol();
        item7.SetSymbol(((StringTable.GetString2(1267852452))));
        item7.SetValue(1);
        item7.SetRank(1);
        _list7.Add(item7);

        this.Entries = list;
    }

    public bool IsRomanNumeral(string value)
    {
        bool flag = true;
        var symbols = new[] { 'm', 'd', 'c', 'l', 'x', 'v', 'i' };
        // Only membership is checked, ignoring case, and not order. So an empty string returns
        // true, and so does any out-of-order mix of these letters.
        foreach (var c in value)
        {
            var found = Array.IndexOf(symbols, Char.ToLower(c)) >= 0;
            if (!found)
            {
                flag = false;
                break;
            }
        }
        return flag;
    }

    public int FromRoman(string value)
    {
        int num;
        if (value == null)
        {
            // Null input yields int.MinValue, and an empty string yields 0.
            num = int.MinValue;
        }
        else
        {
            var num2 = 0;
            for (var num3 = 0; num3 < value.Length; num3++)
            {
                var item = new RomanNumeral.SymbolPair();
                item.Current = value[num3].ToString();
                // A character with no matching entry leaves current null, so the GetValue call
                // that follows throws.
                var current = this.Entries.Find(new Predicate<RomanNumeral.RomanSymbol>(item.MatchesCurrent));
                if (num3 + 1 == value.Length)
                {
                    num2 += current.GetValue();
                    break;
                }
                item.Next = value[num3 + 1].ToString();
                var next = this.Entries.Find(new Predicate<RomanNumeral.RomanSymbol>(item.MatchesNext));
                // A subtractive pair adds the difference and skips the next character. For
                // example, values 10 then 100 add 90, and a trailing 1 then adds 1, giving 91.
                // Otherwise only the current value is added, and the next character is handled on
                // the following pass.
                if (current.GetRank() == next.GetRank() - 1)
                {
                    num2 += next.GetValue() - current.GetValue();
                    num3++;
                }
                else
                {
                    num2 += current.GetValue();
                }
            }
            num = num2;
        }
        return num;
    }

    public static string ToRoman(int number)
    {
        // Valid input runs from 0 to 3999. Zero returns the empty string, which also ends the
        // recursion.
        if (number < 0 || number > 3999)
        {
            throw new ArgumentOutOfRangeException(StringTable.GetString2(1268172564));
        }
        string text;
        if (number < 1)
        {
            text = String.Empty;
        }
        else if (number >= 1000)
        {
            // Each step takes the largest of 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4 and
            // 1 that fits, prepends its symbol text and recurses on the remainder. For example,
            // 1994 becomes the texts for 1000, 900, 90 and 4.
            text = StringTable.GetString2(1268152062) + RomanNumeral.ToRoman(number - 1000);
        }
        else if (number >= 900)
        {
            text = StringTable.GetString2(1268187135) + RomanNumeral.ToRoman(number - 900);
        }
        else if (number >= 500)
        {
            text = StringTable.GetString2(1268153367) + RomanNumeral.ToRoman(number - 500);
        }
        else if (number >= 400)
        {
            text = StringTable.GetString2(1268187126) + RomanNumeral.ToRoman(number - 400);
        }
        else if (number >= 100)
        {
            text = StringTable.GetString2(1267962729) + RomanNumeral.ToRoman(number - 100);
        }
        else if (number >= 90)
        {
            text = StringTable.GetString2(1268187117) + RomanNumeral.ToRoman(number - 90);
        }
        else if (number >= 50)
        {
            text = StringTable.GetString2(1267962695) + RomanNumeral.ToRoman(number - 50);
        }
        else if (number >= 40)
        {
            text = StringTable.GetString2(1268187108) + RomanNumeral.ToRoman(number - 40);
        }
        else if (number >= 10)
        {
            text = StringTable.GetString2(1267942975) + RomanNumeral.ToRoman(number - 10);
        }
        else if (number >= 9)
        {
            text = StringTable.GetString2(1267853019) + RomanNumeral.ToRoman(number - 9);
        }
        else if (number >= 5)
        {
            text = StringTable.GetString2(1267852545) + RomanNumeral.ToRoman(number - 5);
        }
        else if (number >= 4)
        {
            text = StringTable.GetString2(1267852554) + RomanNumeral.ToRoman(number - 4);
        }
        else
        {
            if (number < 1)
            {
                throw new ArgumentOutOfRangeException(StringTable.GetString2(1268170989));
            }
            text = StringTable.GetString2(1267852452) + RomanNumeral.ToRoman(number - 1);
        }
        return text;
    }
    
    private sealed partial class SymbolPair
    {
        /// <summary>
        /// Holds, as strings, the character being read and the one after it, for the predicates
        /// that FromRoman passes to Entries.Find.
        /// </summary>
        public string Current;

        public string Next;
    }
}
