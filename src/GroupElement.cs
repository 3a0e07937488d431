using System.Text;

/// <summary>
/// A run of content of the rich-text model up to a break: its text, each piece after the
/// character format it is written in, the objects among it (pictures, shapes, objects), its
/// footnote, and the break that ends it.
/// </summary>
internal sealed class GroupElement : ElementBase2
{
	private readonly CharacterFormat format = new CharacterFormat();

	/// <summary>What ends the run.</summary>
	internal ChunkBreak Break;

	/// <summary>The content of a footnote anchored in the run.</summary>
	internal readonly ContentSection Footnote = new ContentSection();

	internal System.Collections.Generic.List<FormatBase2> Items
	{
		get { return piq; }
	}

	/// <summary>The character format in force at the end of the run.</summary>
	internal CharacterFormat Format()
	{
		return format;
	}

	/// <summary>Adds a piece of text in a copy of the given character format.</summary>
	internal void AddText(string text, CharacterFormat textFormat)
	{
		CharacterFormat copy = new CharacterFormat();
		copy.CopyFrom(textFormat);
		Add(copy);
		Add(new FileInputStep(text));
	}

	/// <summary>Writes the run, then its footnote group, then the word of its break.</summary>
	internal override void WriteTo(CommandSink sink, StringBuilder builder)
	{
		base.WriteTo(sink, builder);
		if (Footnote.GetCount() > 0)
		{
			ConfigOption.GroupStart.AppendTo(builder);
			ConfigOption.Footnote.AppendTo(builder);
			Footnote.WriteTo(sink, builder);
			ConfigOption.GroupEnd.AppendTo(builder);
		}
		switch (Break)
		{
			case ChunkBreak.Paragraph:
				ConfigOption.Paragraph.AppendTo(builder);
				break;
			case ChunkBreak.Row:
				ConfigOption.Row.AppendTo(builder);
				break;
			case ChunkBreak.Cell:
				ConfigOption.Cell.AppendTo(builder);
				break;
			case ChunkBreak.PageBreak:
				ConfigOption.PageBreak.AppendTo(builder);
				break;
			case ChunkBreak.SectionBreak:
				ConfigOption.SectionBreak.AppendTo(builder);
				break;
		}
	}
}

/// <summary>What ends a run of rich-text content (GroupElement).</summary>
internal enum ChunkBreak
{
	None = 0,
	/// <summary>The group the run was read in closed.</summary>
	GroupEnd,
	Paragraph,
	Row,
	Cell,
	PageBreak,
	SectionBreak,
}
