using System.Collections.Generic;

/// <summary>
/// Named string parameters, with a list of defaults that answers for names not set here.
/// </summary>
internal sealed partial class ParameterList
{
    private readonly Dictionary<string, string> values = new Dictionary<string, string>();
    private readonly ParameterList defaults;

    public ParameterList()
    {
    }

    public ParameterList(ParameterList defaults)
    {
        this.defaults = defaults;
    }

    public void Set(string name, string value)
    {
        values[name] = value;
    }

    /// <summary>The value of name, or null where neither this list nor its defaults set it.</summary>
    public string Get(string name)
    {
        string value;
        if (values.TryGetValue(name, out value))
        {
            return value;
        }
        return defaults == null ? null : defaults.Get(name);
    }
}
