/// <summary>
/// The group a rich-text control word belongs to (ConfigOption.GetCategory). CommandSink.Apply
/// routes a word to the state its group belongs to. The numbers are the ones the ConfigOption table
/// stores; the readable names are what the reader and the serializers call the same groups.
/// </summary>
internal enum DataType
{
	/// <summary>Destinations whose whole group is skipped.</summary>
	Ignored = 0,
	qyt = 0,
	/// <summary>The document header words.</summary>
	qyu = 1,
	/// <summary>Character formatting (CharacterFormat).</summary>
	Character = 2,
	qyq = 2,
	/// <summary>Border values; they go to the paragraph or the table state that chose the border last.</summary>
	Value = 3,
	qyv = 3,
	/// <summary>Table rows and their cell definitions (DepthState).</summary>
	qyr = 4,
	/// <summary>Cell border selectors (the current cell of DepthState).</summary>
	qyk = 5,
	/// <summary>Paragraph formatting (ElementState).</summary>
	qys = 6,
	/// <summary>Tab stops: a group of words closed by the tab position.</summary>
	Group = 7,
	qyy = 7,
	/// <summary>Shapes.</summary>
	Shape = 8,
	qza = 8,
	/// <summary>Table border selectors (DepthState).</summary>
	qyx = 9,
	/// <summary>Pictures.</summary>
	qyw = 10,
	/// <summary>Column settings of a section (TableRow's cells).</summary>
	CellProperty = 11,
	qyo = 11,
	/// <summary>Section formatting (TableRow).</summary>
	qyn = 12,
	/// <summary>Document page settings.</summary>
	qyp = 13,
	/// <summary>Tab and line break symbols, and the ignorable-destination mark.</summary>
	Special = 14,
	qzb = 14,
	/// <summary>Paragraph, cell, row, section and page ends.</summary>
	Break = 15,
	qzc = 15,
	/// <summary>Words that stand for one character, whose code is the word's default.</summary>
	Symbol = 16,
	qzd = 16,
	/// <summary>Objects.</summary>
	qyz = 17,
	/// <summary>The color table.</summary>
	qze = 18,
	/// <summary>The font table.</summary>
	qzf = 19,
	/// <summary>Document information.</summary>
	Info = 21,
	/// <summary>The group braces, written without the word prefix.</summary>
	qzg = 23,
	/// <summary>Document-wide defaults kept on the document itself.</summary>
	qzh = 24,
}
