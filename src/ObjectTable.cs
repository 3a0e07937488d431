using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// The objects of one read PDF file renumbered to follow the objects already written: in the
/// order of their old numbers from a first number on, with every reference "N G R" outside stream
/// data pointed at the new numbers; and the page objects of the pages asked for, by page number.
/// </summary>
internal sealed class ObjectTable
{
    private static readonly Regex Reference = new Regex(@"(?<![0-9])(\d+)\s+(\d+)\s+R\b", RegexOptions.Compiled);
    private static readonly Regex Kids = new Regex(@"/Kids\s*\[([^\]]*)\]", RegexOptions.Compiled);
    private static readonly Regex PagesEntry = new Regex(@"/Pages\s+(\d+)\s+\d+\s+R", RegexOptions.Compiled);
    private static readonly Regex PageType = new Regex(@"/Type\s*/Page(?![a-zA-Z])", RegexOptions.Compiled);
    private ValueChangedHandler handler;

    /// <summary>The page numbers (from 1) that are in the table, in the order asked for.</summary>
    internal readonly List<int> PageNumbers = new List<int>();

    /// <summary>The new object number of each page, by page number.</summary>
    internal readonly Dictionary<int, int> PageMap = new Dictionary<int, int>();

    /// <summary>The renumbered objects, by new number.</summary>
    internal readonly Dictionary<int, PdfObject> Objects = new Dictionary<int, PdfObject>();

    internal void SetHandler(ValueChangedHandler value)
    {
        handler = value;
    }

    /// <summary>
    /// Takes the objects of reader, numbered from first on; pages lists the page numbers wanted
    /// (null or empty: all pages).
    /// </summary>
    internal void Load(PdfFileReader reader, int[] pages, int first)
    {
        Dictionary<int, PdfObject> source = reader.GetObjects();
        List<int> numbers = new List<int>(source.Keys);
        numbers.Sort();
        Dictionary<int, int> map = new Dictionary<int, int>();
        for (int i = 0; i < numbers.Count; i++)
        {
            map[numbers[i]] = first + i;
        }
        for (int i = 0; i < numbers.Count; i++)
        {
            PdfObject old = source[numbers[i]];
            Objects[map[old.Number]] = new PdfObject(map[old.Number], 0, Renumber(old.Body, map));
            if (handler != null)
            {
                handler(i, numbers.Count);
            }
        }
        List<int> pageObjects = new List<int>();
        PdfObject catalog;
        if (source.TryGetValue(reader.GetRoot(), out catalog))
        {
            Match tree = PagesEntry.Match(Dictionary(catalog.Body));
            if (tree.Success)
            {
                CollectPages(source, int.Parse(tree.Groups[1].Value), pageObjects, new HashSet<int>());
            }
        }
        if (pages == null || pages.Length == 0)
        {
            pages = new int[pageObjects.Count];
            for (int i = 0; i < pages.Length; i++)
            {
                pages[i] = i + 1;
            }
        }
        foreach (int page in pages)
        {
            if (page >= 1 && page <= pageObjects.Count && !PageMap.ContainsKey(page))
            {
                PageNumbers.Add(page);
                PageMap[page] = map[pageObjects[page - 1]];
            }
        }
    }

    /// <summary>The leaves of the page tree under node, in order (a node met twice is skipped).</summary>
    private static void CollectPages(Dictionary<int, PdfObject> source, int node, List<int> pages, HashSet<int> seen)
    {
        PdfObject item;
        if (!seen.Add(node) || !source.TryGetValue(node, out item))
        {
            return;
        }
        string dictionary = Dictionary(item.Body);
        Match kids = Kids.Match(dictionary);
        if (kids.Success)
        {
            foreach (Match kid in Reference.Matches(kids.Groups[1].Value))
            {
                CollectPages(source, int.Parse(kid.Groups[1].Value), pages, seen);
            }
        }
        else if (PageType.IsMatch(dictionary))
        {
            pages.Add(node);
        }
    }

    /// <summary>The part of a body before its stream data.</summary>
    private static string Dictionary(string body)
    {
        int stream = body.IndexOf("stream", System.StringComparison.Ordinal);
        return stream < 0 ? body : body.Substring(0, stream);
    }

    private static string Renumber(string body, Dictionary<int, int> map)
    {
        string head = Dictionary(body);
        string renumbered = Reference.Replace(head, delegate (Match m)
        {
            int target;
            // A reference to an object the file does not hold stays as it is.
            return map.TryGetValue(int.Parse(m.Groups[1].Value), out target) ? target + " 0 R" : m.Value;
        });
        return renumbered + body.Substring(head.Length);
    }
}
