/// <summary>
/// Enumerable collection that wraps any item into a dv object.
/// </summary>
internal interface IObjectCollection : System.Collections.IEnumerable {
    dv WrapItem(object item);
    System.Collections.IEnumerator GetEnumerator();
}
