using System.Collections.Generic;

/// <summary>
/// The operand stack of the formula token decoder: operands push nodes, operators pop theirs.
/// </summary>
internal sealed class OperandStack
{
    private readonly Stack<FormulaNode> nodes = new Stack<FormulaNode>();

    /// <summary>
    /// The number of nodes on the stack.
    /// </summary>
    public int jxo()
    {
        return nodes.Count;
    }

    public void jxo(FormulaNode node)
    {
        nodes.Push(node);
    }

    public FormulaNode ahyx()
    {
        return nodes.Pop();
    }
}
