using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// The color table of a rich-text document; a color's number is its place in the table.
/// </summary>
internal sealed class ColorList
{
	private readonly List<Color3> entries = new List<Color3>();

	/// <summary>
	/// The color with the given number, or null when the table has none.
	/// </summary>
	internal Color3 this[int number]
	{
		get { return (number >= 0 && number < entries.Count) ? entries[number] : null; }
	}

	internal Color3 GetEntry(int number)
	{
		return this[number];
	}

	internal void Add(Color3 entry)
	{
		entries.Add(entry);
	}

	internal void Clear()
	{
		entries.Clear();
	}

	internal int Count()
	{
		return entries.Count;
	}

	/// <summary>
	/// Adds color number 0, the automatic color, for a document whose color table is empty.
	/// </summary>
	internal void AddDefault()
	{
		entries.Add(new Color3(0, Color.Empty));
	}
}
