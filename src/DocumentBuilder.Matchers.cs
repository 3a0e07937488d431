/// <summary>
/// The tests the builder walks the tree with: the kind of node it looks for around the cursor.
/// </summary>
sealed partial class DocumentBuilder
{
    sealed partial class PredicateCache
    {
        /// <summary>The paragraph that holds an inline.</summary>
        internal bool MatchCell(TreeNode node)
        {
            return node is ElementGroup;
        }

        internal bool MatchParagraph(TreeNode node)
        {
            return node is ElementGroup;
        }

        internal bool MatchSection(TreeNode node)
        {
            return node is NodeGroup;
        }

        /// <summary>The cell that holds the cursor.</summary>
        internal bool MatchFormat(TreeNode node)
        {
            return node is Cell5;
        }

        internal bool MatchTable(TreeNode node)
        {
            return node is TableElement2;
        }

        internal bool MatchRow(TreeNode node)
        {
            return node is CellElement;
        }

        internal bool MatchSectionEnd(TreeNode node)
        {
            return node is NodeGroup;
        }

        /// <summary>The paragraphs among inserted nodes.</summary>
        internal bool MatchText(TreeNode node)
        {
            return node is ElementGroup;
        }

        /// <summary>The inlines below a node, whose formats take the current context.</summary>
        internal bool MatchChild(TreeNode node)
        {
            return node is ContainerNode2;
        }

        internal bool MatchCellRange(TreeNode node)
        {
            return node is NodeGroup;
        }

        internal bool MatchColumn(TreeNode node)
        {
            return node is NodeGroup;
        }

        /// <summary>The section, or the header or footer, whose paragraphs are counted.</summary>
        internal bool MatchCellContent(TreeNode node)
        {
            return node is NodeGroup || node is BodyPart;
        }
    }

    sealed partial class TableRowContext
    {
        internal bool ContainsTable(TreeNode node)
        {
            return node == Table;
        }

        internal bool ContainsRow(TreeNode node)
        {
            return node == Row;
        }
    }

    sealed partial class ControlTagFilter
    {
        /// <summary>A form field whose name is the tag.</summary>
        internal bool HasTag(ElementWrapper control)
        {
            PropertyHolderBase properties = control.akrp();
            return properties != null && properties.GetLabel() == Tag;
        }
    }
}
