/// <summary>
/// How the converted text is saved: one byte per character (ANSI), or as UTF-8 text.
/// </summary>
internal enum OutputFormat
{
    Ansi = 0,
    Unicode
}
