/// <summary>
/// A run of rich-text content held by another object: a shape's text, a field part, the text
/// before or after a paragraph number.
/// </summary>
internal sealed class ContentSection : ElementBase2
{
	internal System.Collections.Generic.List<FormatBase2> Items
	{
		get { return piq; }
	}

	internal int GetCount()
	{
		return pir();
	}

	internal void Clear()
	{
		piq.Clear();
	}
}
