/*
 * Turns the range between the start and end nodes into a lazy sequence of two-element arrays, each
 * holding a piece of text (or the caller's separator) and a position value for it. A NodeCursor
 * walks the range. Text areas, breaks, attribute results and empty groups yield at once, while
 * shapes, attribute bodies and anchored collections are gathered and later expanded by recursive
 * calls with the same flags. Group separators are emitted when the cursor's depth goes negative
 * after a ContainerNode2, that is, when the walk climbs out to an enclosing ElementGroup.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed partial class SyntaxQueryResult
{
    internal IEnumerable<object[]> GetTextParts(object separator, bool skipAnchored, bool skipShapes, bool skipAttributes, bool maskAttributes)
    {
        TreeNode startNode = this.GetStartNode();
        TreeNode endNode = this.GetEndNode();
        // A missing start or end gives an empty sequence.
        if (startNode == null || endNode == null)
        {
            yield break;
        }
        NodeCursor cursor = new NodeCursor(startNode, endNode, false);
        // These lists defer nested content so it follows the main text instead of interrupting it.
        List<TypedNodeCollection> anchors = new List<TypedNodeCollection>();
        List<AttributeNode> attributes = new List<AttributeNode>();
        List<Shape2> shapes = new List<Shape2>();
        int depth = 0;
        TreeNode node = null;
        // When the range begins inside a text area, only the text from the start offset is
        // emitted; if the end lies in the same area, the slice stops at the end offset. Example:
        // start offset 2 and end offset 5 in "abcdefg" give Substring(2, 3), which is "cde".
        if (this.ujg().GetRefMode() == MatchOutcome.InsideText)
        {
            Area area = (Area)startNode;
            if (startNode == endNode && this.ujh().GetRefMode() == MatchOutcome.InsideText)
            {
                yield return new object[]
                {
                    area.GetText().Substring(this.ujg().GetOffset(), this.ujh().GetOffset() - this.ujg().GetOffset()),
                    this.ujg()
                };
            }
            else
            {
                yield return new object[]
                {
                    area.GetText().Substring(this.ujg().GetOffset()),
                    this.ujg()
                };
            }
            node = startNode;
            // Moves the cursor past the start area, which has already been emitted, and records
            // the resulting depth.
            depth = cursor.AdvanceCounted();
        }
        while (true)
        {
            // After a ContainerNode2 with negative depth, the node is replaced by ajnl() and depth
            // raised by one per step until an ElementGroup is reached. That group then yields the
            // separator and flushes the shapes collected inside it.
            if (depth < 0 && node is ContainerNode2)
            {
                while (depth < 0 && node != null && !(node is ElementGroup))
                {
                    node = node.ajnl();
                    depth++;
                }
                if (node is ElementGroup)
                {
                    yield return new object[]
                    {
                        separator,
                        ((ElementGroup)node).GetInlines().CreateView().ujh()
                    };
                    if (!skipShapes)
                    {
                        foreach (Shape2 shape in shapes)
                        {
                            foreach (var element in shape.GetGeometry().alkf())
                            {
                                foreach (object[] part in element.sqt().GetTextParts(separator, skipAnchored, skipShapes, skipAttributes, maskAttributes))
                                {
                                    yield return part;
                                }
                                // A paragraph of a shape's text ends in the separator too (its own walk ends
                                // inside it, where no separator is given).
                                if (element is ElementGroup && ((ElementGroup)element).GetInlines().Count > 0)
                                    yield return new object[] { separator, ((ElementGroup)element).GetInlines().CreateView().ujh() };
                            }
                        }
                        // Cleared so these shapes are not expanded a second time at the end of the
                        // walk.
                        shapes.Clear();
                    }
                }
            }
            node = cursor.GetCurrentNode();
            if (node == null)
            {
                break;
            }
            // An end area inside text contributes only its text up to the end offset. Example:
            // offset 3 in "abcdef" gives "abc".
            if (node == endNode && this.ujh().GetRefMode() == MatchOutcome.InsideText)
            {
                yield return new object[]
                {
                    ((Area)endNode).GetText().Substring(0, this.ujh().GetOffset()),
                    endNode.sqt().ujg()
                };
                depth = cursor.AdvanceDepth();
                continue;
            }
            // Yields the attribute's displayed result, or the masked string when maskAttributes is
            // set; its body is expanded after the walk unless skipAttributes is set.
            if (node is AttributeNode)
            {
                yield return new object[]
                {
                    maskAttributes ? StringTable.GetString2(1267768510) : ((AttributeNode)node).GetResult().CreateView().ToString(),
                    node.sqt().ujg()
                };
                attributes.Add((AttributeNode)node);
                depth = cursor.AdvanceDepth();
                continue;
            }
            // Shapes yield nothing yet; their geometry text comes when the enclosing group is
            // left, or after the walk.
            if (node is Shape2)
            {
                shapes.Add((Shape2)node);
                depth = cursor.AdvanceDepth();
                continue;
            }
            if (node is Area)
            {
                yield return new object[]
                {
                    ((Area)node).GetText(),
                    node.sqt().ujg()
                };
            }
            else if (node is FrameElement)
            {
                BreakKind2 breakKind = (node as FrameElement).GetBreakKind();
                // Line breaks and page or column breaks yield fixed strings from the string table.
                // A custom break yields the result of its first AttributeNode child, masked like
                // attributes, or nothing when it has none. Other break kinds yield nothing.
                switch (breakKind)
                {
                    case BreakKind2.LineBreak:
                    case BreakKind2.LineLeft:
                    case BreakKind2.LineRight:
                        yield return new object[]
                        {
                            StringTable.GetString2(1267883969),
                            node.sqt().ujg()
                        };
                        break;
                    case BreakKind2.PageBreak:
                    case BreakKind2.Column:
                        yield return new object[]
                        {
                            StringTable.GetString2(1267768502),
                            node.sqt().ujg()
                        };
                        break;
                    case BreakKind2.Custom:
                        AttributeNode breakAttribute = node.sqw(false).FirstOrDefault(child => child is AttributeNode) as AttributeNode;
                        if (breakAttribute != null)
                        {
                            yield return new object[]
                            {
                                maskAttributes ? StringTable.GetString2(1267768510) : breakAttribute.GetResult().CreateView().ToString(),
                                node.sqt().ujg()
                            };
                        }
                        break;
                }
            }
            else if (node is ElementGroup)
            {
                // An empty group yields its separator here, because otherwise the separator comes
                // only from climbing out of a ContainerNode2 child, which an empty group lacks.
                if ((node as ElementGroup).GetInlines().Count == 0)
                {
                    yield return new object[]
                    {
                        separator,
                        ((ElementGroup)node).GetInlines().CreateView().ujh()
                    };
                }
            }
            else if (node is NodeGroup)
            {
                // Anchors are only collected here; their items are expanded last, unless
                // skipAnchored is set.
                anchors.Add(((NodeGroup)node).GetAnchor());
            }
            depth = cursor.AdvanceCounted();
        }
        // Shapes still pending when the cursor runs out, for example in a final group that is
        // never climbed out of, are expanded here.
        if (!skipShapes)
        {
            foreach (Shape2 shape in shapes)
            {
                foreach (var element in shape.GetGeometry().alkf())
                {
                    foreach (object[] part in element.sqt().GetTextParts(separator, skipAnchored, skipShapes, skipAttributes, maskAttributes))
                    {
                        yield return part;
                    }
                    if (element is ElementGroup && ((ElementGroup)element).GetInlines().Count > 0)
                        yield return new object[] { separator, ((ElementGroup)element).GetInlines().CreateView().ujh() };
                }
            }
            shapes.Clear();
        }
        // Attribute bodies come before anchored content, each through a recursive call with the
        // same flags.
        if (!skipAttributes)
        {
            foreach (AttributeNode attribute in attributes)
            {
                foreach (var bodyNode in attribute.albj())
                {
                    foreach (object[] part in bodyNode.sqt().GetTextParts(separator, skipAnchored, skipShapes, skipAttributes, maskAttributes))
                    {
                        yield return part;
                    }
                }
            }
            attributes.Clear();
        }
        if (!skipAnchored)
        {
            foreach (TypedNodeCollection anchor in anchors)
            {
                foreach (var item in anchor)
                {
                    foreach (var anchoredNode in item.akez())
                    {
                        foreach (object[] part in anchoredNode.sqt().GetTextParts(separator, skipAnchored, skipShapes, skipAttributes, maskAttributes))
                        {
                            yield return part;
                        }
                    }
                }
            }
            anchors.Clear();
        }
    }
}
