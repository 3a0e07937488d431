/*
 * Enumerates sequence fields two levels below a container, through its element children. With
 * includeSelf false every field is yielded; with true, terminal fields pass and other fields are
 * dropped, except the very last one.
 */
using System.Collections.Generic;
using System.Linq;

internal abstract partial class ContainerNode : ContainerNodeBase
{
    internal IEnumerable<SequenceFieldNode> GetPath(bool includeSelf)
    {
        if (includeSelf)
        {
            foreach (ElementNode element in GetDirectChildren())
            {
                foreach (SequenceFieldNode field in element.GetDirectChildren())
                {
                    // The last field of the last element, if not terminal, gives way to the final
                    // node of its following siblings; Last throws when that sequence is empty.
                    if (object.ReferenceEquals(element, LastChild())
                        && object.ReferenceEquals(field, element.LastChild())
                        && !field.IsTerminal())
                    {
                        yield return (SequenceFieldNode)field.GetFollowingSiblings(false).Last();
                    }
                    else if (field.IsTerminal())
                    {
                        yield return field;
                    }
                }
            }
        }
        else
        {
            foreach (ElementNode element in GetDirectChildren())
            {
                foreach (SequenceFieldNode field in element.GetDirectChildren())
                {
                    yield return field;
                }
            }
        }
    }
}
