/// <summary>
/// Holds the Row-kind CellElement children of an owner and decides where an inserted node lands
/// while the list is empty.
/// </summary>
internal sealed class ScopedCollection : TypedList<CellElement>
{
    internal ScopedCollection(TreeNode owner) : base(owner, new ElementKind2[]
    {
        ElementKind2.Row
    })
    {
    }
    /// <summary>
    /// With items present, the base implementation decides. When the list is empty, a CellElement
    /// is added directly. A ContainerNode2, ChainNode or Cell5 first gets a new CellElement and is
    /// wrapped into it at the position from cell.sqt().ujg(). Anything else goes to the owner's
    /// WrapInGroup.
    /// </summary>
    internal override SyntaxQueryResult __n06b31eb3e27fffe0927e86ba(TreeNode node, ReferenceResolver position)
    {
        SyntaxQueryResult result;
        bool hasItems = base.Count > 0;
        if (hasItems)
        {
            result = base.__n06b31eb3e27fffe0927e86ba(node, position);
        }
        else
        {
            bool isCell = node is CellElement;
            if (isCell)
            {
                node.squ((NodeCollection)null);
                base.Add((CellElement)node);
                result = node.sqt();
            }
            else
            {
                bool needsCell = node is ContainerNode2 || node is ChainNode || node is Cell5;
                if (needsCell)
                {
                    CellElement cell = new CellElement(node.squ());
                    this.Add(cell);
                    result = cell.WrapInGroup(node, cell.sqt().ujg());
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
