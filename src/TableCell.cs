using System.Text;

/// <summary>
/// One column of a section (TableRow's cells): its width and the space after it.
/// </summary>
internal sealed class TableCell
{
	private readonly TableRow owner;

	private int boundary;

	internal int Width;

	internal TableCell(TableRow owner)
	{
		this.owner = owner;
	}

	internal TableRow Owner()
	{
		return owner;
	}

	/// <summary>
	/// The space after the column.
	/// </summary>
	internal int Boundary()
	{
		return boundary;
	}

	internal void ApplyProperty(ConfigOption option, int value)
	{
		if (option == ConfigOption.CellWidth)
		{
			Width = value;
		}
		else if (option == ConfigOption.CellBoundary)
		{
			boundary = value;
		}
	}

	internal void CopyFrom(TableCell source)
	{
		if (source == null)
		{
			return;
		}
		Width = source.Width;
		boundary = source.boundary;
	}

	internal void WriteTo(CommandSink sink, StringBuilder builder)
	{
		ConfigOption.CellWidth.AppendTo(builder, Width, true);
		ConfigOption.CellBoundary.AppendTo(builder, boundary, true);
	}
}
