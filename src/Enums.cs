/// <summary>
/// Four public enums of integer codes, each numbered from 1, so the default value zero matches no
/// member.
/// </summary>
public enum LengthUnit
{
    NONE = 1,
    INCH = 2,
    CENTIMETER = 3
}
public enum SampleFormat
{
    UINT = 1,
    SignedInt = 2,
    IeeeFloat = 3,
    VOID = 4,
    COMPLEXINT = 5,
    COMPLEXIEEEFP = 6
}
public enum DitherMode
{
    BILEVEL = 1,
    HALFTONE = 2,
    ERRORDIFFUSE = 3
}
public enum ChromaSiting
{
    CENTERED = 1,
    COSITED = 2
}
