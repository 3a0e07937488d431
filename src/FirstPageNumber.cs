/// <summary>
/// The paper a sheet prints on, the first field of the SETUP record (the printer's paper size
/// code; Default lets the printer choose).
/// </summary>
internal enum FirstPageNumber
{
    Default = 0,
    Letter = 1,
    LetterSmall = 2,
    Tabloid = 3,
    Ledger = 4,
    Legal = 5,
    Statement = 6,
    Executive = 7,
    A3 = 8,
    A4 = 9,
    A4Small = 10,
    A5 = 11,
    B4 = 12,
    B5 = 13,
}
