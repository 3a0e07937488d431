/// <summary>
/// Visitor contract with one Visit overload each for CellNode and RowNode.
/// </summary>
internal interface ICellVisitor
{
    void Visit(CellNode node);
    void Visit(RowNode node);
}
