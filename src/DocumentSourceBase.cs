/// <summary>
/// Creates a stream source from the given key material.
/// </summary>
internal interface DocumentSourceBase
{
    IStreamSource CreateSource(KeyMaterial key);
}
