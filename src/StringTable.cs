/// <summary>
/// Stand-in for the program's hidden string table. The real table decodes the program's own
/// strings; this one decodes nothing and gives each key one stable value: a letter and the
/// key's digits, which stays a valid name, URI and regular expression.
/// </summary>
internal static class StringTable
{
    public static string GetString2(int key)
    {
        return "s" + key;
    }
}
