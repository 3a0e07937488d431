/// <summary>
/// The tests the placement of an anchored object picks its reference areas with. The areas are
/// taken in page coordinates: their bounds are moved out through every container up to the page.
/// </summary>
internal sealed partial class AnchoredPopup
{
    private sealed partial class DelegateCache
    {
        private static bool ToPage(ContainerNodeBase container)
        {
            return !(container is XmlElement2);
        }

        /// <summary>The item the object's character is: the one before it in the line.</summary>
        public bool MatchLine(ChainNode2 node)
        {
            return node is IListItem && !((IListItem)node).IsModal;
        }

        public bool MatchLine(ContainerNodeBase container)
        {
            return ToPage(container);
        }

        /// <summary>The text column (or header, footer or text box) the object is in.</summary>
        public bool MatchColumn(ChainNode2 node)
        {
            return node is Group;
        }

        public bool MatchColumn(ContainerNodeBase container)
        {
            return ToPage(container);
        }

        /// <summary>The paragraph the object is anchored in.</summary>
        public bool MatchContentElement(ChainNode2 node)
        {
            return node is ConnectorLayoutNode;
        }

        public bool MatchContentElement(ContainerNodeBase container)
        {
            return ToPage(container);
        }

        public bool MatchLeftMargin(ContainerNodeBase container)
        {
            return ToPage(container);
        }

        public bool MatchRightMargin(ContainerNodeBase container)
        {
            return ToPage(container);
        }

        public bool MatchParentOffset(ContainerNodeBase container)
        {
            return ToPage(container);
        }

        public bool MatchLineBounds(ContainerNodeBase container)
        {
            return ToPage(container);
        }

        public bool MatchParagraphBounds(ContainerNodeBase container)
        {
            return ToPage(container);
        }

        public bool MatchVerticalMargin(ContainerNodeBase container)
        {
            return ToPage(container);
        }

        public bool MatchTopMargin(ContainerNodeBase container)
        {
            return ToPage(container);
        }

        public bool MatchBottomMargin(ContainerNodeBase container)
        {
            return ToPage(container);
        }

        public bool MatchFooterBounds(ContainerNodeBase container)
        {
            return ToPage(container);
        }

        public bool MatchClampArea(ContainerNodeBase container)
        {
            return ToPage(container);
        }
    }
}
