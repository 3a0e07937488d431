/// <summary>
/// Which theme font a character format takes where it names none itself.
/// </summary>
internal enum ThemeKind
{
    Default = 0,
    Major = 1,
    Minor = 2,
}
