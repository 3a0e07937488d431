/// <summary>
/// Enumerable set of form controls, reachable by index, by name, or by name within a range, with an
/// option for exact matching.
/// </summary>
internal interface ISheetCollection : System.Collections.IEnumerable {
    IFormControl this[int index] {
        get;
    }
    IFormControl GetSheet(string name);
    int GetSheetCount();
    IFormControl FindSheet(string name, string range, bool exact);
    IFormControl FindSheetInRange(string name, string range);
    System.Collections.IEnumerator GetEnumerator();
}
