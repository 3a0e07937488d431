/// <summary>
/// A list of Cell5 bound to a tree node that accepts only the Cell element kind. Its override
/// routes an incoming node. Once any cell is held, it defers to the base logic. Otherwise a Cell5
/// node is added directly, and a container, chain or cell-element node is wrapped in a new Cell5
/// and grouped. Any other node goes to the owner's grouping.
/// </summary>
internal sealed class ElementRecorder : TypedList<Cell5>
{
    internal ElementRecorder(TreeNode node) : base(node, new ElementKind2[]
    {
        ElementKind2.Cell
    })
    {
    }

    internal override SyntaxQueryResult __n06b31eb3e27fffe0927e86ba(TreeNode node, ReferenceResolver resolver)
    {
        SyntaxQueryResult result;
        Cell5 cell;
        // Only the first node reaching an empty recorder is routed here; any later node goes to
        // the base implementation.
        if (base.Count > 0)
        {
            result = base.__n06b31eb3e27fffe0927e86ba(node, resolver);
        }
        else
        {
            if (node is Cell5)
            {
                node.squ(null);
                Add((Cell5)node);
                result = node.sqt();
            }
            else
            {
                if (node is ContainerNode2 || node is ChainNode || node is CellElement)
                {
                    cell = new Cell5(node.squ());
                    Add(cell);
                    result = cell.WrapInGroup(node, cell.sqt().ujg());
                }
                else
                {
                    result = this.GetOwner().WrapInGroup(node, resolver);
                }
            }
        }

        return result;
    }
}
