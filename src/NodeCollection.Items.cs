using System.Collections;

/// <summary>
/// The list that holds a collection's nodes (each kind of collection keeps its own).
/// </summary>
abstract partial class NodeCollection
{
    protected abstract IList GetItems();
}
