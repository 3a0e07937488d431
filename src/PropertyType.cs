/// <summary>
/// The kind of value a shape property (FieldIndex) holds.
/// </summary>
internal enum PropertyType
{
	Boolean,
	Integer,
	/// <summary>A 16.16 fixed-point number.</summary>
	Fixed,
	Color,
	IntArray,
	PointArray,
	Text,
	/// <summary>A picture (Blob).</summary>
	Picture,
}
