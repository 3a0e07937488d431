/*
 * Yields descendants' source nodes, tracked by the type name of each source.
 */
using System.Collections.Generic;

internal sealed partial class NameIndexer
{
    internal IEnumerable<TreeNode> UniqueNames()
    {
        Dictionary<string, TreeNode> seenNames = new Dictionary<string, TreeNode>();
        foreach (var entry in nodeSource.GetDescendants(true))
        {
            if (!seenNames.ContainsKey(entry.Source().GetType().Name))
            {
                seenNames.Add(entry.Source().GetType().Name, null);
            }
            // A name's entry starts as null, so its first source is yielded; later ones are
            // yielded only if a different object than the last stored, e.g. sources A, A, B of one
            // type yield A then B.
            if (seenNames.ContainsKey(entry.Source().GetType().Name)
                && !object.ReferenceEquals(seenNames[entry.Source().GetType().Name], entry.Source()))
            {
                seenNames[entry.Source().GetType().Name] = entry.Source();
                yield return entry.Source();
            }
        }
    }
}
