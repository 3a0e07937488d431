/// <summary>
/// Accepts only INFO_STRING cell elements.
/// </summary>
internal sealed class ScopedCollection : TypedList<CellElement>
{
    internal ScopedCollection(TreeNode owner) : base(owner, new ElementKind2[]
    {
        ElementKind2.INFO_STRING
    })
    {
    }
    /// <summary>
    /// When empty, a cell is added directly. Block, chain and Cell5 nodes get a new cell and are
    /// wrapped at its start, and other nodes go to the owner. Once items exist, the base insertion
    /// is used.
    /// </summary>
    internal override SyntaxQueryResult InsertNode(TreeNode node, ReferenceResolver position)
    {
        SyntaxQueryResult result;
        bool hasItems = base.Count > 0;
        if (hasItems)
        {
            result = base.InsertNode(node, position);
        }
        else
        {
            bool isCell = node is CellElement;
            if (isCell)
            {
                node.SetOwner(null);
                base.Add((CellElement)node);
                result = node.GetRange();
            }
            else
            {
                bool needsCell = node is ContainerNode2 || node is ChainNode || node is Cell5;
                if (needsCell)
                {
                    CellElement cell = new CellElement(node.GetDocument());
                    this.Add(cell);
                    result = cell.WrapInGroup(node, cell.GetRange().GetStart());
                }
                else
                {
                    result = this.GetOwner().WrapInGroup(node, position);
                }
            }
        }
        return result;
    }
}
