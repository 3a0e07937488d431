using System.Drawing;

/// <summary>
/// One entry of a rich-text color table: its number in the table and its color.
/// </summary>
internal sealed class Color3
{
	private readonly int index;

	private readonly Color color;

	internal Color3(int index, Color color)
	{
		this.index = index;
		this.color = color;
	}

	/// <summary>
	/// The entry's number in the color table.
	/// </summary>
	internal int aaoe()
	{
		return index;
	}

	internal int GetIndex()
	{
		return index;
	}

	internal Color GetColor()
	{
		return color;
	}
}
