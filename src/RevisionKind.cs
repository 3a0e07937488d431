/// <summary>
/// The kind of a tracked change on a node.
/// </summary>
internal enum RevisionKind
{
    Inserted = 0,
    Deleted = 1,
    MovedFrom = 2,
    MovedTo = 3,
}
