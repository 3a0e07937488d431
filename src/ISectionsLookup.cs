/// <summary>
/// FindItems returns an array per key, so one key may match several items.
/// </summary>
internal interface ISectionsLookup : IRangeProvider {
    dlg[] FindItems(string key);
    void AddItem(HashAlgorithm item);
}
