/// <summary>
/// The state of a floating object's wrap region (RegionData.Visibility) or of a cross reference
/// (LinkInfo.Status) between layout passes.
/// </summary>
internal enum FlagValue
{
    /// <summary>Not settled yet.</summary>
    Unset = 0,
    /// <summary>Placed on the page where it belongs.</summary>
    Set = 1,
    /// <summary>Refused on this page.</summary>
    Blocked = 2,
    /// <summary>Left out of this page: it neither shows nor blocks text.</summary>
    Hidden = 3,
}
