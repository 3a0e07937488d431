/// <summary>
/// A point in the document's text (a node and a character in it) where a repeated layout of a
/// line has to stop, because the next line starts there.
/// </summary>
internal sealed class StopPosition
{
    public TreeNode Node;

    public int CharIndex;
}
