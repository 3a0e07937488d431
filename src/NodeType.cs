internal enum NodeType : int
{
    Document = 0,
    Element = 1,
    Comment = 2,
    Text = 3,
    /// <summary>
    /// An attribute (AttributeNode2), which the node axes walk like a node.
    /// </summary>
    Attribute = 4,
}
