/// <summary>
/// An empty sealed class; all its members come from DocumentReaderBase.
/// </summary>
internal sealed class NodeCollector : DocumentReaderBase
{
}
