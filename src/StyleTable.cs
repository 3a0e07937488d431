using System.Collections.Generic;

/// <summary>
/// The style sheet of a rich-text document, looked up by style number.
/// </summary>
internal sealed class StyleTable
{
	private readonly List<Hyperlink> entries = new List<Hyperlink>();

	/// <summary>
	/// The style with the given number, or null.
	/// </summary>
	internal Hyperlink kfr(int number)
	{
		foreach (Hyperlink entry in entries)
		{
			if (entry.ahja() == number)
			{
				return entry;
			}
		}
		return null;
	}

	internal void Add(Hyperlink entry)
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
}
