/// <summary>
/// What a shape's horizontal position is measured from; the numbers are the defaults of its words.
/// </summary>
internal enum FrameShape
{
	Margin = 0,
	Page = 1,
	Column = 2,
}
