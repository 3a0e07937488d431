/*
 * A mutable tree node with public child links, keys, values, index and leaf flag.
 */
using System;

internal sealed class Node
{
    public int Index;
    public bool IsLeaf;

    public Node Left;
    public Node Right;

    public TreeLink LeftKey;
    public TreeLink RightKey;

    public NodeValue LeftValue;
    public NodeValue RightValue;

    public Node() {}
}
