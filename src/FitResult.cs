/// <summary>
/// What SlicePlanner.TryPlace did to a line's slots.
/// </summary>
internal enum FitResult
{
    /// <summary>No wrap region touches the line; its slots are left as they are.</summary>
    NoObstacles = 0,
    /// <summary>The slots were rebuilt around the regions.</summary>
    Changed = 1,
    /// <summary>The slots already fitted the regions.</summary>
    Unchanged = 2,
}
