/// <summary>
/// Stream provider that can also hand out a child stream provider.
/// </summary>
internal interface IChildProvider : IStreamProvider {
    IStreamProvider GetChild();
}
