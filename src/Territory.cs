/// <summary>
/// The data type of a TIFF field (TIFF 6.0, section 2).
/// </summary>
public enum Territory
{
    NOTYPE = 0,
    BYTE = 1,
    ASCII = 2,
    SHORT = 3,
    LONG = 4,
    RATIONAL = 5,
    SBYTE = 6,
    UNDEFINED = 7,
    SSHORT = 8,
    SLONG = 9,
    SRATIONAL = 10,
    FLOAT = 11,
    DOUBLE = 12
}
