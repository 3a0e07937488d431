/// <summary>
/// The BIFF file format a workbook is read from or written to. The values are the version numbers
/// that the BOF record carries: 0x0500 for BIFF5 (Excel 5/95) and 0x0600 for BIFF8 (Excel 97 on).
/// </summary>
internal enum BiffVersion
{
    Biff5 = 0x0500,
    Biff8 = 0x0600,
}
