/// <summary>
/// Stream provider exposing a count and indexed items, with a create flag on lookup.
/// </summary>
internal interface ICounted : IStreamProvider {
    int GetCount();
    IStreamProvider GetItem(int index, bool create);
}
