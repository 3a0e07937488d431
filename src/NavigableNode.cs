/*
 * Adds axis-style queries to NavigableNode, each a lazy iterator built on GetParent, GetChildren,
 * GetDescendants and GetAttributes. Name filters compare GetName() with the given string by
 * ordinal equality, and nothing is cached, so each enumeration walks the tree again.
 */
using System.Collections.Generic;
using System.Xml.XPath;

internal partial class NavigableNode : IXPathNavigable
{
    internal IEnumerable<NavigableNode> AncestorsAboveParent()
    {
        // Needs a parent, as the loop calls GetParent on it; for root, a, b, this it yields a then
        // root, skipping the parent b.
        for (NavigableNode node = GetParent(); node.GetParent() != null; node = node.GetParent())
        {
            yield return node.GetParent();
        }
    }

    internal IEnumerable<NavigableNode> SelfAndDescendants()
    {
        yield return this;
        foreach (NavigableNode node in GetDescendants())
        {
            // Null entries from GetDescendants are dropped; self is always first.
            if (node != null)
            {
                yield return node;
            }
        }
    }

    internal IEnumerable<NavigableNode> Ancestors(string name)
    {
        for (NavigableNode node = GetParent(); node != null; node = node.GetParent())
        {
            if (node.GetName() == name)
            {
                yield return node;
            }
        }
    }

    internal IEnumerable<NavigableNode> SelfAndAttributes(string name)
    {
        // Self is yielded whatever its name; only attributes are filtered.
        yield return this;
        foreach (NavigableNode attribute in GetAttributes())
        {
            if (attribute.GetName() == name)
            {
                yield return attribute;
            }
        }
    }

    internal IEnumerable<NavigableNode> AncestorsAndSelf()
    {
        for (NavigableNode node = this; node != null; node = node.GetParent())
        {
            yield return node;
        }
    }

    internal IEnumerable<NavigableNode> Children(string name)
    {
        // The cast assumes GetChildren returns a sequence of NavigableNode; otherwise it throws
        // InvalidCastException.
        foreach (NavigableNode child in (IEnumerable<NavigableNode>)GetChildren())
        {
            if (child.GetName() == name)
            {
                yield return child;
            }
        }
    }

    internal IEnumerable<NavigableNode> Descendants()
    {
        foreach (NavigableNode child in (IEnumerable<NavigableNode>)GetChildren())
        {
            yield return child;
            // Each child comes before its own descendants, which GetDescendants supplies in its
            // own order.
            foreach (NavigableNode descendant in child.GetDescendants())
            {
                yield return descendant;
            }
        }
    }

    internal IEnumerable<NavigableNode> AncestorsAndSelf(string name)
    {
        for (NavigableNode node = this; node != null; node = node.GetParent())
        {
            if (node.GetName() == name)
            {
                yield return node;
            }
        }
    }

    internal IEnumerable<NavigableNode> DescendantNodes()
    {
        // Re-yields GetDescendants lazily, keeping any null entries, unlike SelfAndDescendants.
        foreach (NavigableNode node in GetDescendants())
        {
            yield return node;
        }
    }

    internal IEnumerable<NavigableNode> Attributes(string name)
    {
        foreach (NavigableNode attribute in GetAttributes())
        {
            if (attribute.GetName() == name)
            {
                yield return attribute;
            }
        }
    }
}
