using System;

internal sealed partial class RomanNumeral
{
    /// <summary>
    /// One Roman symbol: its letter, its value and its rank (see Entries).
    /// </summary>
    public sealed partial class RomanSymbol
    {
        public string GetSymbol()
        {
            return symbol;
        }

        public void SetSymbol(string value)
        {
            symbol = value;
        }

        public int GetValue()
        {
            return value;
        }

        public void SetValue(int value)
        {
            this.value = value;
        }

        public int GetRank()
        {
            return rank;
        }

        public void SetRank(int value)
        {
            rank = value;
        }
    }

    /// <summary>
    /// The Find predicates of FromRoman: a symbol matches the current (or next) character, in
    /// either case.
    /// </summary>
    private sealed partial class SymbolPair
    {
        public bool MatchesCurrent(RomanSymbol symbol)
        {
            return string.Equals(symbol.GetSymbol(), Current, StringComparison.OrdinalIgnoreCase);
        }

        public bool MatchesNext(RomanSymbol symbol)
        {
            return string.Equals(symbol.GetSymbol(), Next, StringComparison.OrdinalIgnoreCase);
        }
    }
}
