using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The named character references an HTML writer uses, by code: the entity table of the HTML
/// reader (HtmlEntities) as a dictionary.
/// </summary>
internal static class HtmlEntities2
{
    internal static readonly Dictionary<int, string> fif = Build();

    private static Dictionary<int, string> Build()
    {
        Dictionary<int, string> names = new Dictionary<int, string>();
        foreach (DictionaryEntry entry in HtmlEntities.GetCodeToNameTable())
            names[(int)entry.Key] = (string)entry.Value;
        return names;
    }
}
