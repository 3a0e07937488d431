using System;

/// <summary>
/// The option checks of a JPEG 2000 coder: on/off options, and that the options of one module
/// (those whose names start with its letter) are all ones it knows.
/// </summary>
internal sealed partial class ParameterList
{
    /// <summary>An on/off option: "on" is true, "off" false; a missing or other value throws.</summary>
    public bool GetBoolean(string name)
    {
        string value = Get(name);
        if (value == "on")
        {
            return true;
        }
        if (value == "off")
        {
            return false;
        }
        throw new ArgumentException(name);
    }

    /// <summary>Throws where an option set here starts with prefix and is none of names.</summary>
    public void CheckList(char prefix, string[] names)
    {
        foreach (string name in values.Keys)
        {
            if (name.Length > 0 && name[0] == prefix && (names == null || Array.IndexOf(names, name) < 0))
            {
                throw new ArgumentException(name);
            }
        }
    }

    /// <summary>The option names of a module's option table (the first entry of each row).</summary>
    public static string[] ToNameArray(string[][] info)
    {
        if (info == null)
        {
            return null;
        }
        string[] names = new string[info.Length];
        for (int i = 0; i < info.Length; i++)
        {
            names[i] = info[i][0];
        }
        return names;
    }
}
