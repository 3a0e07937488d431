/// <summary>
/// What a framed paragraph's vertical position is measured from; None is the first word's default,
/// which needs no word.
/// </summary>
internal enum Anchor3
{
	None = 0,
	Page = 1,
	Paragraph = 2,
}
