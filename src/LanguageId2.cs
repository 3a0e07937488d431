/// <summary>
/// The numbering style of a paragraph number (RtfTextProperties): 0 for none, else one of the 38
/// styles ConfigOption.Language1 … Language38 write, whose number each carries as its default.
/// </summary>
internal enum LanguageId2
{
	None = 0,
}
