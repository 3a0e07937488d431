/// <summary>
/// How a rich-text control word takes its number (ConfigOption.GetValueKind and AppendTo).
/// </summary>
internal enum OptionKind
{
	/// <summary>Written as the name alone; read as 1.</summary>
	Flag = 0,
	/// <summary>Opens a destination group; the number is written only when asked for.</summary>
	Destination = 1,
	/// <summary>Stands for a character or a mark; written as the name alone.</summary>
	Symbol = 2,
	/// <summary>On or off: the name alone, or the name followed by 0.</summary>
	Toggle = 3,
	/// <summary>Name and number, left out when the number is the word's default.</summary>
	Value = 4,
}
