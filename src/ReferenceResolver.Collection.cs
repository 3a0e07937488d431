/// <summary>
/// A position in the document: at the start or the end of a node, at the start or the end of a
/// collection of nodes (pnm), or inside the text of a run at an offset.
/// </summary>
sealed partial class ReferenceResolver
{
    private NodeCollection pnm;
}
