/// <summary>
/// What a shape's vertical position is measured from; the numbers are the defaults of its words.
/// </summary>
internal enum LineStyle
{
	Margin = 0,
	Page = 1,
	Paragraph = 2,
}
