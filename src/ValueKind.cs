/// <summary>
/// The kind of a path segment (Child).
/// </summary>
internal enum ValueKind
{
    Move = 0,
    Line = 1,
    Arc = 2,
    Quadratic = 3,
    Cubic = 4,
    Close = 5,
}
