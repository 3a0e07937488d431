/// <summary>
/// The choice among TableRow's three line words; each word carries its value as its default.
/// </summary>
internal enum BorderLineStyle
{
	Solid = 0,
	Dashed = 1,
	Dotted = 2,
}
