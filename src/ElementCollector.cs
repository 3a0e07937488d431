/*
 * Yields first and its following siblings, stopping at null or at any sibling that isn't an
 * XmlElement2.
 */
using System.Collections.Generic;

internal sealed partial class ElementCollector
{
    internal IEnumerable<XmlElement2> Elements()
    {
        for (XmlElement2 element = first; element != null; element = element.GetNextSibling() as XmlElement2)
        {
            yield return element;
        }
    }
}
