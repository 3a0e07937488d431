internal interface ShapeBase
{
	/// <summary>
	/// Returns object, so callers cast the copy back to its type.
	/// </summary>
	object Clone();
}
