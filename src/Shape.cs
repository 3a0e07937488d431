/// <summary>
/// What holds a fill (BrushInfo): an outline or a shape. A fill that turns into another kind of
/// fill puts its replacement in its holder.
/// </summary>
internal interface Shape
{
	void __n7680a2256923b6065e7e33d1(BrushInfo p0);
}
