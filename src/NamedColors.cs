/// <summary>
/// Colours by name (the system's known colour names, in any case), for markup that names a
/// colour instead of giving its value.
/// </summary>
internal static class NamedColors
{
    public static bool IsKnown(string name)
    {
        return !string.IsNullOrEmpty(name) && System.Drawing.Color.FromName(name).IsKnownColor;
    }

    /// <summary>The named colour, or Color2.Empty where the name is unknown.</summary>
    public static Color2 Parse(string name)
    {
        if (!IsKnown(name))
            return Color2.Empty;
        return new Color2(System.Drawing.Color.FromName(name).ToArgb());
    }
}
