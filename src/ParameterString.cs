/// <summary>
/// Parses a semicolon-separated list of key=value pairs into an ordered list of every pair plus a
/// per-key index, both built once by the constructor. Lookups go through GetPairs, while
/// GetFirstValue and ExtractValue return the trimmed value of a key's first occurrence.
/// </summary>
internal sealed class ParameterString
{
    internal readonly string SourceText;
    
    private System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> allPairs;
    
    private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>> pairsByKey;
    
    internal ParameterString()
		: this((string)null)
    {
    }
    
    internal ParameterString(string text)
    {
        SourceText = text;
        allPairs = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>();
        pairsByKey = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>>();
        Parse(text);
    }
    
    internal static string ExtractValue(string text, string key)
    {
        ParameterString parameters = new ParameterString(text);
        return parameters.GetFirstValue(key);
    }
    
    /// <summary>
    /// A null key returns the internal list of all pairs, and an unknown key returns a new empty
    /// list. Keys are stored lowercased, so a key passed with capitals never matches.
    /// </summary>
    internal System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> GetPairs(string key)
    {
        if (key == null)
        {
            return allPairs;
        }
        return pairsByKey.ContainsKey(key) ? pairsByKey[key] : new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>();
    }
    
    internal string GetFirstValue(string key)
    {
        // Null must be rejected here because GetPairs treats a null key as a request for every
        // pair.
        if (key == null)
        {
            throw new System.ArgumentNullException();
        }
        System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> pairs = this.GetPairs(key);
        if (pairs.Count == 0)
        {
            return string.Empty;
        }
        return pairs[0].Value.Trim();
    }
    
    private void Parse(string text)
    {
        allPairs.Clear();
        pairsByKey.Clear();
        if (text == null)
        {
            return;
        }
        string[] segments = text.Split(new char[]
        {
            ';',
        });
        foreach (string segment in segments)
        {
            if (segment.Length == 0)
            {
                continue;
            }
            string[] parts = segment.Split(new char[]
            {
                '=',
            }, 2);
            if (parts.Length == 0)
            {
                continue;
            }
            // The key is trimmed and lowercased, but the value keeps its spaces. A segment with no
            // '=' gets an empty value, and the split limit of 2 leaves any later '=' inside the
            // value. For "A=1; b = x=y ;;a=2" this gives a=1, b=" x=y " and a=2, with the empty
            // segment skipped.
            System.Collections.Generic.KeyValuePair<string, string> pair = new System.Collections.Generic.KeyValuePair<string, string>(parts[0].Trim().ToLower(), parts.Length < 2 ? string.Empty : parts[1]);
            allPairs.Add(pair);
            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> list;
            // Repeated keys are appended to the same list in input order, so the first occurrence
            // stays at index 0.
            if (!pairsByKey.ContainsKey(pair.Key))
            {
                list = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>();
                pairsByKey[pair.Key] = list;
            }
            else
            {
                list = pairsByKey[pair.Key];
            }
            list.Add(pair);
        }
    }
}
