using System.Collections.Generic;

/// <summary>
/// The fonts of a rich-text document, looked up by their number.
/// </summary>
internal sealed class FontTable
{
	private readonly List<ColorEntry> entries = new List<ColorEntry>();

	/// <summary>
	/// The font with the given number, or null.
	/// </summary>
	internal ColorEntry unq(int number)
	{
		foreach (ColorEntry entry in entries)
		{
			if (entry.Index() == number)
			{
				return entry;
			}
		}
		return null;
	}

	internal ColorEntry this[int number]
	{
		get { return unq(number); }
	}

	internal void Add(ColorEntry entry)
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
	/// Adds font number 0, for a document whose font table is empty.
	/// </summary>
	internal void AddDefault()
	{
		entries.Add(new ColorEntry(0));
	}
}
