using System.Drawing;

/// <summary>
/// One border of a range's cells (as Borders[index] hands it out): its line style, its weight
/// and its colour, as a palette index or as a colour.
/// </summary>
internal interface BindingBase
{
	PrimaryPayload Primary { get; set; }

	SecondaryPayload Secondary { get; set; }

	int Index { get; set; }

	Color Tint { get; set; }
}
