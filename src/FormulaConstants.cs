/// <summary>
/// Shared Expression2 values built once from entries of the string table. Sheet and Book are single
/// entries; each other field combines Sheet's value with one more table string. Static fields
/// initialize in textual order, so Sheet is already set when the later fields read it.
/// </summary>
internal abstract class FormulaConstants
{
    public static readonly Expression2 Sheet = new Expression2(StringTable.GetString2(1267927480));

    public static readonly Expression2 Book = new Expression2(StringTable.GetString2(1267927463));

    public static readonly Expression2 SheetBook = new Expression2(Sheet + StringTable.GetString2(1267937808));

    public static readonly Expression2 SheetRange = new Expression2(Sheet + StringTable.GetString2(1267929492));

    public static readonly Expression2 SheetRow = new Expression2(Sheet + StringTable.GetString2(1267929475));

    public static readonly Expression2 SheetColumn = new Expression2(Sheet + StringTable.GetString2(1267929466));

    public static readonly Expression2 SheetName = new Expression2(Sheet + StringTable.GetString2(1267925978));

    public static readonly Expression2 SheetTitle = new Expression2(Sheet + StringTable.GetString2(1267925969));
}
