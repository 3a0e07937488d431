using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Linq;

/// <summary>
/// Where fonts come from: the names that stand in for a PDF font name, the installed families
/// that stand in for a missing family, the folder of the user's own fonts, and the names that
/// were asked for and not found.
/// </summary>
internal static class FontSearchPaths
{
    private static readonly Dictionary<string, string[]> Substitutes = new Dictionary<string, string[]>();
    private static readonly Dictionary<string, string[]> Aliases = new Dictionary<string, string[]>();
    private static readonly List<string> MissingNames = new List<string>();
    private static readonly ConcurrentDictionary<string, FontMetrics> Installed = new ConcurrentDictionary<string, FontMetrics>();
    private static HashSet<string> families;

    static FontSearchPaths()
    {
        string prefix = StringTable.GetString2(1267908391);
        foreach (string name in new[] { "Helvetica", "Arial", "ArialMT" })
            Substitutes[prefix + name] = new[] { "Arial" };
        foreach (string name in new[] { "Times", "TimesRoman", "TimesNewRoman", "TimesNewRomanPS", "TimesNewRomanPSMT" })
            Substitutes[prefix + name] = new[] { "Times New Roman" };
        foreach (string name in new[] { "Courier", "CourierNew", "CourierNewPS", "CourierNewPSMT" })
            Substitutes[prefix + name] = new[] { "Courier New" };
        Substitutes[prefix + "Symbol"] = new[] { "Symbol" };
        Substitutes[prefix + "ZapfDingbats"] = new[] { "Wingdings" };

        Aliases["arial"] = new[] { "liberation sans", "arimo", "nimbus sans", "dejavu sans", "freesans" };
        Aliases["helvetica"] = Aliases["arial"];
        Aliases["times new roman"] = new[] { "liberation serif", "tinos", "nimbus roman", "dejavu serif", "freeserif" };
        Aliases["times"] = Aliases["times new roman"];
        Aliases["courier new"] = new[] { "liberation mono", "cousine", "nimbus mono ps", "dejavu sans mono", "freemono" };
        Aliases["courier"] = Aliases["courier new"];
        Aliases["symbol"] = new[] { "standard symbols ps", "dejavu sans" };
        Aliases["wingdings"] = new[] { "dejavu sans" };
    }

    /// <summary>
    /// The names that stand in for a font name given with its key prefix; the longest entry that
    /// the name starts with counts, so that a name with a style after it finds its family.
    /// </summary>
    public static string[] ahya(string key)
    {
        string best = null;
        foreach (string candidate in Substitutes.Keys)
        {
            if (key.StartsWith(candidate, StringComparison.OrdinalIgnoreCase) && (best == null || candidate.Length > best.Length))
            {
                best = candidate;
            }
        }
        return best == null ? new string[0] : Substitutes[best];
    }

    /// <summary>Each family name (lower case) with the families that can stand in for it.</summary>
    public static IEnumerable<KeyValuePair<string, string[]>> ahxy()
    {
        return Aliases;
    }

    /// <summary>The folder of the user's own fonts, or an empty string where there is none.</summary>
    public static string ahxz()
    {
        string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fonts");
        return Directory.Exists(folder) ? folder : string.Empty;
    }

    /// <summary>The font names that were asked for and not found.</summary>
    public static List<string> jqo()
    {
        return MissingNames;
    }

    /// <summary>
    /// An installed font for a PDF font: the family of that name, else one that stands in for
    /// it, else the installed sans-serif, serif or monospace family that fits.
    /// </summary>
    public static FontMetrics FindInstalled(string name, bool bold, bool italic, bool serif, bool fixedPitch)
    {
        if (families == null)
        {
            using (InstalledFontCollection collection = new InstalledFontCollection())
            {
                families = new HashSet<string>(collection.Families.Select(f => f.Name.ToLowerInvariant()));
            }
        }
        string family = null;
        string key = (name ?? string.Empty).Trim().ToLowerInvariant();
        if (families.Contains(key))
        {
            family = key;
        }
        else
        {
            string[] candidates;
            if (Aliases.TryGetValue(key, out candidates)) family = candidates.FirstOrDefault(families.Contains);
        }
        if (family == null)
        {
            if (key.Length > 0)
            {
                lock (MissingNames)
                {
                    if (!MissingNames.Contains(name)) MissingNames.Add(name);
                }
            }
            FontFamily generic = fixedPitch ? FontFamily.GenericMonospace : serif ? FontFamily.GenericSerif : FontFamily.GenericSansSerif;
            family = generic.Name.ToLowerInvariant();
        }
        FontStyle style = (bold ? FontStyle.Bold : FontStyle.Regular) | (italic ? FontStyle.Italic : FontStyle.Regular);
        return Installed.GetOrAdd(family + "|" + (int)style, k =>
        {
            FontFamily fontFamily = new FontFamily(family);
            return new FontMetricsAdapter(fontFamily, fontFamily.IsStyleAvailable(style) ? style : FontStyle.Regular);
        });
    }
}
