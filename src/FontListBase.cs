/// <summary>
/// Marker for the precomputed data that a point multiplier keeps with a point (see
/// LayoutResult.SetTag and IElementFormatter).
/// </summary>
internal interface FontListBase
{
}
