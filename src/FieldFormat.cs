/// <summary>
/// What a text form field accepts and how it shows it (None: any text, as typed).
/// </summary>
internal enum FieldFormat
{
    None = 0,
    Number = 1,
    Upper = 2,
    Lower = 3,
    Caps = 4,
    FirstCap = 5,
}
