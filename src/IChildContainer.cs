using System.Collections.Generic;

/// <summary>
/// A node that holds child nodes, in one or more collections.
/// </summary>
internal interface IChildContainer
{
    IEnumerable<NodeCollection> GetChildCollections();
}
