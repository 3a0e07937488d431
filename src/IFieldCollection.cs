/// <summary>
/// Enumerable set of text fields that can be searched by name with more and more qualifiers: path,
/// then kind, then value, each lookup also receiving an owner object; items can be read by index as
/// well.
/// </summary>
internal interface IFieldCollection : System.Collections.IEnumerable {
    ITextField GetFieldByName(object owner, string name);
    ITextField GetFieldByPath(object owner, string name, string path);
    ITextField GetFieldByPathAndKind(object owner, string name, string path, string kind);
    ITextField GetFieldByFullPath(object owner, string name, string path, string kind, string value);
    ITextField this[int index] {
        get;
    }
    System.Collections.IEnumerator GetEnumerator();
}
