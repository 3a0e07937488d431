/// <summary>
/// Turns integers into numeral, ordinal and word strings. ToRoman and ToRomanAlternate subtract
/// Values entries greedily and append the string at the same index of Numerals or
/// AlternateNumerals; 1994 takes 1000, 900, 90 and 4, indices 0, 1, 5 and 11, and zero or less
/// gives an empty string. ToOrdinalSuffixed chooses a suffix by last digit, but 11 to 13 modulo 100
/// take the default. ToWords prefixes a fixed string for negatives, and AppendWords spells
/// three-digit groups from Units, Teens and Tens plus a Scales entry. ToOrdinalWords reads
/// OrdinalWords for 0 to 12 and otherwise suffixes ToWords.
/// </summary>
internal static class RomanNumerals
{
    private static readonly int[] Values = new int[]
    {
        1000,
        900,
        500,
        400,
        100,
        90,
        50,
        40,
        10,
        9,
        5,
        4,
        1
    };
    private static readonly string[] Numerals = new string[]
    {
        StringTable.GetString2(1268152062),
        StringTable.GetString2(1268187135),
        StringTable.GetString2(1268153367),
        StringTable.GetString2(1268187126),
        StringTable.GetString2(1267962729),
        StringTable.GetString2(1268187117),
        StringTable.GetString2(1267962695),
        StringTable.GetString2(1268187108),
        StringTable.GetString2(1267942975),
        StringTable.GetString2(1267853019),
        StringTable.GetString2(1267852545),
        StringTable.GetString2(1267852554),
        StringTable.GetString2(1267852452)
    };
    private static readonly string[] AlternateNumerals = new string[]
    {
        StringTable.GetString2(1267763919),
        StringTable.GetString2(1267767990),
        StringTable.GetString2(1267733021),
        StringTable.GetString2(1268187091),
        StringTable.GetString2(1267914333),
        StringTable.GetString2(1268187082),
        StringTable.GetString2(1267962695),
        StringTable.GetString2(1268187073),
        StringTable.GetString2(1267913200),
        StringTable.GetString2(1267852674),
        StringTable.GetString2(1267922050),
        StringTable.GetString2(1267852713),
        StringTable.GetString2(1267921353)
    };
    private static readonly string[] OrdinalWords = new string[]
    {
        string.Empty,
        StringTable.GetString2(1268138567),
        StringTable.GetString2(1268187064),
        StringTable.GetString2(1268187051),
        StringTable.GetString2(1268187047),
        StringTable.GetString2(1268187026),
        StringTable.GetString2(1268187022),
        StringTable.GetString2(1268187002),
        StringTable.GetString2(1268186996),
        StringTable.GetString2(1268186983),
        StringTable.GetString2(1268186963),
        StringTable.GetString2(1268186959),
        StringTable.GetString2(1268186936)
    };
    private static readonly string[] Units = new string[]
    {
        string.Empty,
        StringTable.GetString2(1268186922),
        StringTable.GetString2(1268186912),
        StringTable.GetString2(1268186910),
        StringTable.GetString2(1268186890),
        StringTable.GetString2(1268186887),
        StringTable.GetString2(1268185340),
        StringTable.GetString2(1268185322),
        StringTable.GetString2(1268185318),
        StringTable.GetString2(1268185298)
    };
    private static readonly string[] Teens = new string[]
    {
        StringTable.GetString2(1268185295),
        StringTable.GetString2(1268185285),
        StringTable.GetString2(1268185264),
        StringTable.GetString2(1268185251),
        StringTable.GetString2(1268185244),
        StringTable.GetString2(1268185229),
        StringTable.GetString2(1268185215),
        StringTable.GetString2(1268185193),
        StringTable.GetString2(1268185177),
        StringTable.GetString2(1268185162)
    };
    private static readonly string[] Tens = new string[]
    {
        StringTable.GetString2(1268185147),
        StringTable.GetString2(1268185142),
        StringTable.GetString2(1268185121),
        StringTable.GetString2(1268185117),
        StringTable.GetString2(1268185097),
        StringTable.GetString2(1268185093),
        StringTable.GetString2(1268185591),
        StringTable.GetString2(1268185570)
    };
    private static readonly string[] Scales = new string[]
    {
        string.Empty,
        StringTable.GetString2(1268185565),
        StringTable.GetString2(1268185549),
        StringTable.GetString2(1268185534)
    };

    public static string ToRoman(int number)
    {
        int index = 0;
        string text = string.Empty;
        while (number > 0)
        {
            if (Values[index] <= number)
            {
                number -= Values[index];
                text += Numerals[index];
            }
            else
            {
                index++;
            }
        }

        return text;
    }

    public static string ToRomanAlternate(int number)
    {
        int index = 0;
        string text = string.Empty;
        while (number > 0)
        {
            if (Values[index] <= number)
            {
                number -= Values[index];
                text += AlternateNumerals[index];
            }
            else
            {
                index++;
            }
        }

        return text;
    }

    public static string ToOrdinalSuffixed(int number)
    {
        string text = number.ToString();
        number %= 100;
        if (number != 11 && number != 12 && number != 13)
        {
            switch (number % 10)
            {
                case 1:
                    return text + StringTable.GetString2(1267965296);
                case 2:
                    return text + StringTable.GetString2(1268185519);
                case 3:
                    return text + StringTable.GetString2(1268185510);
            }
        }

        return text + StringTable.GetString2(1267851506);
    }

    private static string AppendWords(int number, string prefix, int scale)
    {
        if (number == 0)
        {
            return prefix;
        }

        string text = prefix;
        if (text.Length > 0)
        {
            text += StringTable.GetString2(1267884061);
        }

        if (number < 10)
        {
            text += Units[number];
        }
        else if (number < 20)
        {
            text += Teens[number - 10];
        }
        else if (number < 100)
        {
            text += AppendWords(number % 10, Tens[number / 10 - 2], 0);
        }
        else if (number < 1000)
        {
            text += AppendWords(number % 100, Units[number / 100] + StringTable.GetString2(1268185501), 0);
        }
        else
        {
            return text + AppendWords(number % 1000, AppendWords(number / 1000, string.Empty, scale + 1), scale);
        }

        return text + Scales[scale];
    }

    public static string ToWords(int number)
    {
        string text;
        if (number == 0)
        {
            text = StringTable.GetString2(1268185486);
        }
        else if (number < 0)
        {
            text = StringTable.GetString2(1268185467) + ToWords(-number);
        }
        else
        {
            text = AppendWords(number, string.Empty, 0);
        }

        return text;
    }

    public static string ToOrdinalWords(int number)
    {
        string text;
        if (number >= 0 && number < OrdinalWords.Length)
        {
            text = OrdinalWords[number];
        }
        else
        {
            text = ToWords(number) + StringTable.GetString2(1267851506);
        }

        return text;
    }
}
