/// <summary>
/// A plain Collection of Element4 items with no added behavior.
/// </summary>
internal sealed class Element4Collection : System.Collections.ObjectModel.Collection<Element4>
{
    internal Element4Collection() {
    }
}
