/// <summary>
/// A shape's type number, as stored in its shape-type property.
/// </summary>
internal enum ElementKind4
{
	/// <summary>A group of shapes; it draws nothing itself.</summary>
	Group = 0,
	/// <summary>A rectangle, the plain shape.</summary>
	Shape = 1,
	TextBox = 202,
}
