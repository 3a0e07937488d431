/// <summary>
/// Stream provider that can also return its parent stream provider.
/// </summary>
internal interface IParentProvider : IStreamProvider {
    IStreamProvider GetParent();
}
