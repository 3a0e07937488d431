using System;
using System.IO;
using System.Linq;
using System.Reflection;

/// <summary>
/// Opens a resource that ships inside the program, by the end of its name.
/// </summary>
internal static class ResourceLoader
{
    /// <summary>The resource's stream, or null where the program holds no such resource.</summary>
    public static Stream OpenStream(string name)
    {
        Assembly assembly = typeof(ResourceLoader).Assembly;
        string found = assembly.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith(name, StringComparison.OrdinalIgnoreCase));
        return found == null ? null : assembly.GetManifestResourceStream(found);
    }
}
