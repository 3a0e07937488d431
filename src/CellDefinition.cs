/// <summary>
/// The words of the table cell being defined, in the order read.
/// </summary>
internal sealed class CellDefinition
{
	private readonly ValueList words = new ValueList();

	internal void ype(CommandSink sink, ConfigOption option, int value)
	{
		words.aepz(sink, option, value);
	}

	internal CellDefinition Copy()
	{
		CellDefinition copy = new CellDefinition();
		copy.words.aepz(words);
		return copy;
	}
}
