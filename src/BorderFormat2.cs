using System.Text;

/// <summary>
/// A border group: the words of one border, tagged with the side it belongs to.
/// </summary>
internal sealed class BorderFormat2 : ElementBase2
{
	/// <summary>
	/// The destination word of each side from Top to Outer; it carries the side as its default.
	/// </summary>
	private static readonly ConfigOption[] SideWords =
	{
		ConfigOption.BorderTop, ConfigOption.BorderLeft, ConfigOption.BorderBottom, ConfigOption.BorderRight,
		ConfigOption.BorderBox, ConfigOption.BorderBetween, ConfigOption.BorderBar, ConfigOption.BorderOuter,
	};

	internal BorderSide Side;

	internal BorderFormat2(BorderSide side)
	{
		Side = side;
	}

	/// <summary>
	/// Writes the border as a group opened by its side's word. A side without a word of its own
	/// writes only the border's words.
	/// </summary>
	internal override void WriteTo(CommandSink sink, StringBuilder builder)
	{
		int side = (int)Side;
		if (side < 0 || side >= SideWords.Length)
		{
			base.WriteTo(sink, builder);
			return;
		}
		ConfigOption.GroupStart.AppendTo(builder);
		SideWords[side].AppendTo(builder);
		base.WriteTo(sink, builder);
		ConfigOption.GroupEnd.AppendTo(builder);
	}
}
