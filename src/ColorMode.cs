/// <summary>
/// Public color mode values: CMYK is 1 and multi-ink is 2, so zero has no name.
/// </summary>
public enum ColorMode : int {
    CMYK = 1,
    MULTIINK = 2,
}
