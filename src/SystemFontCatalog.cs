/*
 * Builds a font catalog when constructed. It loads fonts from an optional custom directory, then
 * from the system Fonts folder, or from the WPF system typefaces if that folder yields nothing,
 * registering each through the base adbc. It then resolves the default family in four styles,
 * falling back to an embedded font for the regular face and to the regular face for any missing
 * style. Finally it adds alias names to each of the four adbb dictionaries.
 */
using System;
using System.Collections.Concurrent;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Media;
using System.IO;

internal sealed class SystemFontCatalog : CombinationSearcher
{
    public SystemFontCatalog()
    {
        this.LoadCustomFonts();
        bool flag2 = !this.LoadSystemFonts();
        // The six-argument adbc serves as a lookup that yields null when the family and style are
        // not registered.
        FontMetrics regular = this.adbc(SystemFontCatalog.DefaultFamilyName, false, false, false, false, null);
        bool flag = regular == null;
        if (flag)
        {
            // Registers the embedded copy under DefaultFamilyName; if even that fails, regular
            // stays null.
            regular = this.LoadEmbeddedFont();
        }
        FontMetrics italic = this.adbc(SystemFontCatalog.DefaultFamilyName, false, true, false, false, null);
        FontMetrics bold = this.adbc(SystemFontCatalog.DefaultFamilyName, true, false, false, false, null);
        FontMetrics boldItalic = this.adbc(SystemFontCatalog.DefaultFamilyName, true, true, false, false, null);
        // The order is regular, italic, bold, bold italic, and a missing style reuses the regular
        // face.
        this.fontFaces = new FontMetrics[]
        {
            regular,
            (italic == null) ? regular : italic,
            (bold == null) ? regular : bold,
            (boldItalic == null) ? regular : boldItalic
        };
        if (flag2)
        {
            this.LoadInstalledFonts();
        }
        // Aliases are added after all loading so they can point at any font found.
        for (int i = 0; i < 4; i++)
        {
            this.AddAliases(this.adbb[i]);
        }
    }
    public static string DefaultFamilyName = "Bitstream Vera Sans#";
    public static string AlternateFamilyName = "Bitstream Vera Serif#";
    public static string FallbackFamilyName = "Bitstream Vera Sans Mono#";
    public FontMetrics[] GetFontFaces()
    {
        return this.fontFaces;
    }
    /// <summary>
    /// For each alias that is not already a key, its candidate names are tried in order,
    /// lowercased, and the first one present is added under the alias. With candidates A and B
    /// where only b exists, the alias maps to b's metrics. GetOrAdd leaves in place an entry added
    /// in the meantime.
    /// </summary>
    private void AddAliases(ConcurrentDictionary<string, FontMetrics> fonts)
    {
        foreach (KeyValuePair<string, string[]> keyValuePair in FontSearchPaths.ahxy())
        {
            bool flag = !fonts.ContainsKey(keyValuePair.Key);
            if (flag)
            {
                foreach (string text in keyValuePair.Value)
                {
                    string key = text.ToLower();
                    FontMetrics metrics;
                    bool flag2 = fonts.TryGetValue(key, out metrics);
                    if (flag2)
                    {
                        fonts.GetOrAdd(keyValuePair.Key, metrics);
                        break;
                    }
                }
            }
        }
    }
    private FontMetrics LoadEmbeddedFont()
    {
        FontMetrics result;
        try
        {
            // Any failure, including a missing resource, is swallowed and returns null.
            using (Stream stream = ResourceLoader.OpenStream("fonts.DejaVuSans.TTF"))
            {
                FontMetrics metrics = ArchiveEntry.afgk(stream, SystemFontCatalog.DefaultFamilyName);
                this.adbc(metrics, true);
                result = metrics;
            }
        }
        catch
        {
            result = null;
        }
        return result;
    }
    /// <summary>
    /// Scans .ttf, then .otf, then .ttc collections, optionally in subfolders. A file that fails to
    /// load is skipped silently. The result is true when at least one file loaded, and false when
    /// none did or the directory cannot be read.
    /// </summary>
    private bool LoadFontDirectory(string path, SearchOption searchOption, bool isCustom)
    {
        bool result;
        try
        {
            bool flag = false;
            DirectoryInfo directoryInfo = new DirectoryInfo(path);
            foreach (FileInfo fileInfo in directoryInfo.GetFiles("*.ttf", searchOption))
            {
                try
                {
                    this.adbc(ArchiveEntry.afgk(fileInfo.FullName, true, isCustom, null), false);
                    flag = true;
                }
                catch
                {
                }
            }
            foreach (FileInfo fileInfo2 in directoryInfo.GetFiles("*.otf", searchOption))
            {
                try
                {
                    this.adbc(ArchiveEntry.afgk(fileInfo2.FullName, true, isCustom, null), false);
                    flag = true;
                }
                catch
                {
                }
            }
            foreach (FileInfo fileInfo3 in directoryInfo.GetFiles("*.ttc", searchOption))
            {
                try
                {
                    IEnumerable<FontMetrics> enumerable = ArchiveEntry.amcl(fileInfo3.FullName, true, isCustom, null);
                    foreach (FontMetrics metrics in enumerable)
                    {
                        this.adbc(metrics, false);
                    }
                    // Set only after every face of the collection is registered, so a collection
                    // that fails part-way keeps its earlier faces but does not count.
                    flag = true;
                }
                catch
                {
                }
            }
            result = flag;
        }
        catch
        {
            result = false;
        }
        return result;
    }
    /// <summary>
    /// For each installed GDI+ family, a style is registered through FontMetricsAdapter only when
    /// the three-argument adbc reports it absent and IsStyleAvailable passes for the style checked.
    /// </summary>
    private void LoadInstalledFonts()
    {
        InstalledFontCollection installedFontCollection = new InstalledFontCollection();
        foreach (System.Drawing.FontFamily fontFamily in installedFontCollection.Families)
        {
            bool flag = !this.adbc(fontFamily.Name, false, false) && fontFamily.IsStyleAvailable(System.Drawing.FontStyle.Regular);
            if (flag)
            {
                this.adbc(new FontMetricsAdapter(fontFamily, System.Drawing.FontStyle.Regular), true);
            }
            bool flag2 = !this.adbc(fontFamily.Name, false, true) && fontFamily.IsStyleAvailable(System.Drawing.FontStyle.Italic);
            if (flag2)
            {
                this.adbc(new FontMetricsAdapter(fontFamily, System.Drawing.FontStyle.Italic), true);
            }
            bool flag3 = !this.adbc(fontFamily.Name, true, false) && fontFamily.IsStyleAvailable(System.Drawing.FontStyle.Bold);
            if (flag3)
            {
                this.adbc(new FontMetricsAdapter(fontFamily, System.Drawing.FontStyle.Bold), true);
            }
            bool flag4 = !this.adbc(fontFamily.Name, true, true) && fontFamily.IsStyleAvailable(System.Drawing.FontStyle.Regular);
            if (flag4)
            {
                this.adbc(new FontMetricsAdapter(fontFamily, System.Drawing.FontStyle.Regular), true);
            }
        }
    }
    private void LoadTypefaces(ICollection<Typeface> typefaces)
    {
        foreach (Typeface typeface in typefaces)
        {
            // Only normal or italic styles with normal or bold weights are taken; oblique, lighter
            // and heavier variants, and typefaces without a glyph typeface, are skipped.
            bool flag = (typeface.Style == System.Windows.FontStyles.Normal || typeface.Style == System.Windows.FontStyles.Italic) && (typeface.Weight == System.Windows.FontWeights.Normal || typeface.Weight == System.Windows.FontWeights.Bold);
            if (flag)
            {
                GlyphTypeface glyphTypeface;
                bool flag2 = typeface.TryGetGlyphTypeface(out glyphTypeface);
                if (flag2)
                {
                    this.adbc(new TypefaceEntry(typeface, glyphTypeface), false);
                }
            }
        }
    }
    private bool LoadSystemFonts()
    {
        // When the Fonts folder yields no loadable file, the WPF system typefaces are used
        // instead.
        bool flag = !this.LoadFontDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), SearchOption.AllDirectories, false);
        if (flag)
        {
            this.LoadTypefaces(Fonts.SystemTypefaces);
        }
        return true;
    }
    private void LoadCustomFonts()
    {
        // A null, empty or whitespace custom path skips this step; custom fonts load with isCustom
        // true and before the system fonts.
        bool flag = !string.IsNullOrWhiteSpace(FontSearchPaths.ahxz());
        if (flag)
        {
            this.LoadFontDirectory(FontSearchPaths.ahxz(), SearchOption.AllDirectories, true);
        }
    }
    private FontMetrics[] fontFaces;
}
