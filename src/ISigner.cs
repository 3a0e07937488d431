/// <summary>
/// Exposes a single Credential through GetSource, with no setter declared.
/// </summary>
internal interface ISigner
{
    Credential GetSource();
}
