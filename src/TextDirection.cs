/// <summary>
/// Vertical position of characters: on the base line, raised or lowered.
/// </summary>
internal enum TextDirection
{
	Normal = 0,
	Superscript = 1,
	Subscript = 2,
}
