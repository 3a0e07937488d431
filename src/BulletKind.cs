/// <summary>
/// How a list level numbers its items (or that it shows a bullet).
/// </summary>
internal enum BulletKind
{
    Decimal = 0,
    UpperRoman = 1,
    LowerRoman = 2,
    UpperLetter = 3,
    LowerLetter = 4,
    Ordinal = 5,
    CardinalText = 6,
    OrdinalText = 7,
    Bullet = 10,
    None = 11,
}
