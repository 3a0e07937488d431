/// <summary>
/// The choice among TableRow's five alignment words; each word carries its value as its default.
/// </summary>
internal enum RowAlignment
{
	Default = 0,
	Left = 1,
	Center = 2,
	Right = 3,
	Justified = 4,
}
