using System.Collections.Generic;
using System.Text;

/// <summary>
/// Control words with their numbers, kept in the order they were read and written back the same
/// way: the words of one border, for example.
/// </summary>
internal sealed class ValueList : FormatBase2
{
	private readonly List<KeyValuePair<ConfigOption, int>> words = new List<KeyValuePair<ConfigOption, int>>();

	/// <summary>
	/// The number of words held.
	/// </summary>
	internal int aepz()
	{
		return words.Count;
	}

	/// <summary>
	/// Replaces the words with those of the source.
	/// </summary>
	internal void aepz(ValueList source)
	{
		words.Clear();
		words.AddRange(source.words);
	}

	/// <summary>
	/// Appends one word read with its number.
	/// </summary>
	internal void aepz(CommandSink sink, ConfigOption option, int value)
	{
		words.Add(new KeyValuePair<ConfigOption, int>(option, value));
	}

	internal override void WriteTo(CommandSink sink, StringBuilder builder)
	{
		foreach (KeyValuePair<ConfigOption, int> word in words)
		{
			word.Key.AppendTo(builder, word.Value, true);
		}
	}
}
