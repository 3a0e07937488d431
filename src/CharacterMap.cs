using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Maps character codes to Unicode values (or to glyph numbers). A code that is not mapped reads
/// as 0.
/// </summary>
internal sealed class CharacterMap
{
    private readonly SortedDictionary<int, int> map = new SortedDictionary<int, int>();

    public int this[int code]
    {
        get
        {
            int value;
            return map.TryGetValue(code, out value) ? value : 0;
        }
        set { map[code] = value; }
    }

    public bool Contains(int code)
    {
        return map.ContainsKey(code);
    }

    public int GetCount()
    {
        return map.Count;
    }

    public int[] GetKeys()
    {
        return map.Keys.ToArray();
    }

    public int[] GetValues()
    {
        return map.Values.ToArray();
    }

    /// <summary>Walks the entries in code order.</summary>
    public CharacterMapEntry alrq()
    {
        return new CharacterMapEntry(map.GetEnumerator());
    }

    internal sealed class CharacterMapEntry
    {
        private SortedDictionary<int, int>.Enumerator entries;

        public CharacterMapEntry(SortedDictionary<int, int>.Enumerator entries)
        {
            this.entries = entries;
        }

        /// <summary>Moves to the next entry; false after the last.</summary>
        public bool adrf()
        {
            return entries.MoveNext();
        }

        public CharacterMapCursor alrv()
        {
            return new CharacterMapCursor(entries.Current.Key, entries.Current.Value);
        }
    }

    internal sealed class CharacterMapCursor
    {
        private readonly int code;
        private readonly int value;

        public CharacterMapCursor(int code, int value)
        {
            this.code = code;
            this.value = value;
        }

        /// <summary>The code.</summary>
        public int adra() { return code; }

        /// <summary>The value that the code maps to.</summary>
        public int adrb() { return value; }
    }
}
