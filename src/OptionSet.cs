using System.Collections.Generic;

/// <summary>
/// Named option values of one conversion pass.
/// </summary>
internal sealed class OptionSet
{
    private readonly Dictionary<string, string> values = new Dictionary<string, string>();

    internal void Set(string name, string value)
    {
        values[name] = value;
    }

    internal string Get(string name)
    {
        string value;
        return values.TryGetValue(name, out value) ? value : null;
    }
}
