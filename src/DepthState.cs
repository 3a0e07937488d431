/// <summary>
/// Table state of a CommandSink frame: the table level the current paragraph is in and the words of
/// the row definition read so far, with the cell being defined.
/// </summary>
internal sealed class DepthState
{
	/// <summary>
	/// The table level; a paragraph reset puts it back to 1.
	/// </summary>
	internal int row = 1;

	private readonly ValueList words = new ValueList();

	private CellDefinition cell = new CellDefinition();

	/// <summary>
	/// Copies the source's state; a null source leaves this one as it is.
	/// </summary>
	internal void rqp(DepthState source)
	{
		if (source == null)
		{
			return;
		}
		row = source.row;
		words.aepz(source.words);
		cell = source.cell.Copy();
	}

	/// <summary>
	/// Takes one row word. The first word of the table group starts a new row definition.
	/// </summary>
	internal void rqp(CommandSink sink, ConfigOption option, int value)
	{
		if (option == ConfigOption.Option109)
		{
			words.aepz(new ValueList());
			cell = new CellDefinition();
		}
		words.aepz(sink, option, value);
	}

	/// <summary>
	/// The cell being defined.
	/// </summary>
	internal CellDefinition ajgv()
	{
		return cell;
	}
}
