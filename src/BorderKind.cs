/// <summary>
/// The border of a paragraph number's text, as the order-4 words give it (their default value).
/// </summary>
internal enum BorderKind
{
	None = 0,
	Single = 1,
	Double = 2,
}
