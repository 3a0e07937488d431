/*
 * Caches font metrics by lower-cased family name in four concurrent dictionaries, one per style,
 * and looks them up by exact name or by fuzzy name. adbc(FontMetrics, bool) fills the caches. Find
 * tries an exact key first. When fuzzy is set, it then scores names word by word and, failing
 * that, by a compacted prefix. When nothing matches, it records the name in the
 * FontSearchPaths.jqo() collection. Every match gets __nba565e66bae363baa696e103() called before
 * it is returned. The public adbc overloads wrap Find with style checks, a regular-style retry and
 * fallback slots.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

internal partial class CombinationSearcher
{
    [Serializable]
    private sealed partial class SortCache
    {
        public static readonly SortCache Instance = new SortCache();

        /// <summary>
        /// Both delegates are created on first use inside Find and then reused for every later
        /// sort.
        /// </summary>
        public static Func<KeyValuePair<string, FontMetrics>, int> WordKey;

        public static Func<KeyValuePair<string, FontMetrics>, int> LengthKey;

        public SortCache()
        {
        }

        /// <summary>The word order: names of fewer words first.</summary>
        public int adbg(KeyValuePair<string, FontMetrics> entry)
        {
            return entry.Key.Split(' ').Length;
        }

        /// <summary>The length order: shorter names first.</summary>
        public int adbh(KeyValuePair<string, FontMetrics> entry)
        {
            return entry.Key.Length;
        }
    }

    protected ConcurrentDictionary<string, FontMetrics>[] adbb;

    public CombinationSearcher()
    {
        // There is one cache per style combination, indexed as SelectCache computes it.
        adbb = new ConcurrentDictionary<string, FontMetrics>[4];
        for (int i = 0; i < 4; i++) {
            adbb[i] = new ConcurrentDictionary<string, FontMetrics>();
        }
    }

    protected ConcurrentDictionary<string, FontMetrics> SelectCache(bool bold, bool italic)
    {
        // The index is bold times 2 plus italic: regular is 0, italic 1, bold 2 and bold italic 3.
        int index = 0;
        if (bold) {
            index += 2;
        }

        if (italic) {
            index++;
        }

        ConcurrentDictionary<string, FontMetrics> cache = adbb[index];
        return cache;
    }

    private static int CommonPrefixLength(string first, string second)
    {
        int length = 0;
        while (length < first.Length && length < second.Length && first[length] == second[length]) {
            length++;
        }

        return length;
    }

    public void adbc(FontMetrics font, bool overwrite)
    {
        ConcurrentDictionary<string, FontMetrics> cache = SelectCache(font.IsBold(), font.IsItalic());
        string key = font.FamilyName().ToLowerInvariant();
        // Without overwrite, the first font registered for a family and style is kept and later
        // ones are ignored.
        bool keepExisting = !overwrite && cache.ContainsKey(key);
        if (keepExisting) {
            return;
        }

        cache[key] = font;
    }

    public bool adbc(string name)
    {
        bool empty = string.IsNullOrWhiteSpace(name);
        bool found;
        if (empty) {
            found = false;
        } else {
            // The lookup is exact only, with no fuzzy pass, and it succeeds if any of the four
            // styles holds the name.
            found = Find(name, false, false, false) != null || Find(name, true, false, false) != null || Find(name, false, true, false) != null || Find(name, true, true, false) != null;
        }

        return found;
    }

    public bool adbc(string name, bool bold, bool italic)
    {
        bool empty = string.IsNullOrWhiteSpace(name);
        bool found;
        if (empty) {
            found = false;
        } else {
            found = Find(name, bold, italic, false) != null;
        }

        return found;
    }

    public IEnumerable<FontMetrics> almr(string prefix)
    {
        // The caches of all four styles are searched, so every style of a matching family is
        // returned.
        foreach (KeyValuePair<string, FontMetrics> item in adbb.SelectMany(cache => cache)) {
            // Keys are stored lower-cased, so this comparison ignores the case of the prefix. An
            // empty prefix returns every cached font.
            bool matches = item.Key.Length >= prefix.Length && item.Key.Substring(0, prefix.Length).ToLowerInvariant() == prefix.ToLowerInvariant();
            if (matches) {
                yield return item.Value;
            }
        }
    }

    private FontMetrics Find(string name, bool bold, bool italic, bool fuzzy)
    {
        if (string.IsNullOrWhiteSpace(name)) {
            return null;
        }

        name = name.ToLowerInvariant();
        ConcurrentDictionary<string, FontMetrics> cache = SelectCache(bold, italic);
        FontMetrics match = null;
        bool found = cache.TryGetValue(name, out match);
        if (found) {
            match.__nba565e66bae363baa696e103();
            return match;
        }

        // Below this point, fuzzy matching runs only on a miss in the selected style's cache.
        if (!fuzzy) {
            return null;
        }

        int best = 0;
        List<string> words = new List<string>(name.Split(new char[] {
            ' '
        }));
        // A leading word equal to either table string is dropped before scoring.
        bool hasPrefix = words[0].ToLower() == StringTable.GetString2(1267802993) || words[0].ToLower() == StringTable.GetString2(1267802977);
        if (hasPrefix) {
            words.RemoveAt(0);
        }

        bool hasWords = words.Count > 0;
        if (hasWords) {
            // Entries are sorted by word count. Because a new match needs a strictly higher score,
            // the entry with fewer words wins a tie.
            foreach (KeyValuePair<string, FontMetrics> entry in cache.OrderBy(SortCache.WordKey ?? (SortCache.WordKey = new Func<KeyValuePair<string, FontMetrics>, int>(SortCache.Instance.adbg)))) {
                List<string> entryWords = new List<string>(entry.Key.Split(new char[] {
                    ' '
                }));
                int score = 0;
                bool sameLength = entryWords[0].Length == words[0].Length;
                if (sameLength) {
                    score = CommonPrefixLength(entryWords[0], words[0]);
                }

                // The first words must have the same length. A shared prefix of 4 or more is
                // accepted, or a prefix of 2 or 3 when it covers the whole query word. For
                // example, "arial narrow" against "arial narrow" scores 5 for the first word and
                // then adds 6 for "narrow", giving 11.
                bool closeEnough = score > 3 || (score > 1 && score < 4 && score == words[0].Length);
                if (closeEnough) {
                    for (int i = 1; i < words.Count; i++) {
                        for (int j = 1; j < entryWords.Count; j++) {
                            bool sameWordLength = words[i].Length == entryWords[j].Length;
                            if (sameWordLength) {
                                score += CommonPrefixLength(words[i], entryWords[j]);
                            }
                        }
                    }

                    bool better = score > best;
                    if (better) {
                        best = score;
                        match = entry.Value;
                    }
                }
            }
        }

        if (match == null) {
            // The second pass runs only when the word pass found nothing, so best is still 0 here.
            // Both names have every occurrence of one table string removed.
            string compactName = name.Replace(StringTable.GetString2(1267884061), string.Empty).ToLower();
            int score = 0;
            foreach (KeyValuePair<string, FontMetrics> entry in cache.OrderBy(SortCache.LengthKey ?? (SortCache.LengthKey = new Func<KeyValuePair<string, FontMetrics>, int>(SortCache.Instance.adbh)))) {
                string compactKey = entry.Key.Replace(StringTable.GetString2(1267884061), string.Empty).ToLower();
                score = CommonPrefixLength(compactKey, compactName);
                // A candidate needs at least 7 shared leading characters. Sorting by key length
                // means shorter keys win ties.
                bool longEnough = score > 6;
                if (longEnough) {
                    bool better = score > best;
                    if (better) {
                        best = score;
                        match = entry.Value;
                    }
                }
            }

            // A miss is recorded only for a non-empty cache and a name longer than 3 characters.
            // The name gets its first letter upper-cased, so "calibri" becomes "Calibri". The
            // Contains check stops duplicates.
            if (match == null && cache != null && cache.Count > 0 && !string.IsNullOrEmpty(name) && name.Length > 3) {
                string missingName = char.ToUpper(name[0]).ToString() + name.Substring(1);
                bool unknown = !FontSearchPaths.jqo().Contains(missingName);
                if (unknown) {
                    FontSearchPaths.jqo().Add(missingName);
                }
            }

            bool notFound = match == null;
            if (notFound) {
                return null;
            }
        }

        match.__nba565e66bae363baa696e103();
        return match;
    }

    public FontMetrics adbc(string name, bool bold, bool italic, bool fuzzy, bool tryRegular, FontMetrics[] fallbacks)
    {
        int index;
        try {
            FontMetrics match = Find(name, bold, italic, fuzzy);
            bool missing = match == null;
            if (missing) {
                // The regular-style retry keeps the same fuzzy setting.
                if (tryRegular) {
                    match = Find(name, false, false, fuzzy);
                }

                bool useFallback = match == null && fallbacks != null;
                if (useFallback) {
                    // The fallback slot uses the same style index as the caches, so fallbacks
                    // needs an entry for each style that can be requested.
                    int slot = 0;
                    if (bold) {
                        slot += 2;
                    }

                    if (italic) {
                        slot++;
                    }

                    return fallbacks[slot];
                }
            }

            return match;
        } catch {
            bool noFallbacks = fallbacks == null;
            if (noFallbacks) {
                return null;
            }

            index = 0;
            if (bold) {
                index += 2;
            }

            if (italic) {
                index++;
            }

            return fallbacks[index];
        }
    }
}
