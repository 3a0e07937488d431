/// <summary>
/// The tests the paragraph's layout picks nodes with.
/// </summary>
internal sealed partial class ConnectorLayoutNode
{
    /// <summary>The items of the paragraph's lines.</summary>
    private static bool ChildFilter(ChainNode2 node)
    {
        return node is IListItem;
    }

    /// <summary>The cross reference kept for the note.</summary>
    private static bool IsLinkTarget(LinkInfo link, AttributeNode note)
    {
        return link.Field == note;
    }

    /// <summary>Bounds are taken in page coordinates.</summary>
    private static bool ParentPredicate(ContainerNodeBase container)
    {
        return !(container is XmlElement2);
    }

    /// <summary>No border line.</summary>
    private static bool BorderAllZero(Alignment4 border)
    {
        return border.GetWidth() == 0d || border.GetStyle() == DashStyle3.None || border.GetStyle() == DashStyle3.Nil;
    }

    /// <summary>A border line that shows.</summary>
    private static bool BorderAllSet(Alignment4 border)
    {
        return !BorderAllZero(border);
    }

    /// <summary>The last slot of a line that holds items.</summary>
    private static bool LastSiblingPredicate(ChainNode2 node)
    {
        return node is FieldLayoutPass && ((FieldLayoutPass)node).HasChildren();
    }

    private static bool OtherLastSiblingPredicate(ChainNode2 node)
    {
        return LastSiblingPredicate(node);
    }

    /// <summary>The objects anchored in the paragraph.</summary>
    private static bool WidthSelector(ChainNode2 node)
    {
        return node is AnchoredPopup;
    }
}
