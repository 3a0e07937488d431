using System.Collections.Generic;
using System.Text;

/// <summary>
/// A rich-text object that holds others (words, states, runs, groups) and writes them in order.
/// </summary>
internal class ElementBase2 : FormatBase2
{
	internal List<FormatBase2> piq = new List<FormatBase2>();

	/// <summary>
	/// The number of children.
	/// </summary>
	internal int pir()
	{
		return piq.Count;
	}

	/// <summary>
	/// Appends a child.
	/// </summary>
	internal void pir(FormatBase2 child)
	{
		piq.Add(child);
	}

	internal void Add(FormatBase2 child)
	{
		pir(child);
	}

	internal int Count()
	{
		return pir();
	}

	/// <summary>
	/// Writes the children in order.
	/// </summary>
	internal override void WriteTo(CommandSink sink, StringBuilder builder)
	{
		foreach (FormatBase2 child in piq)
		{
			child.WriteTo(sink, builder);
		}
	}
}
