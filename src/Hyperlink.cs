using System.Text;

/// <summary>
/// One entry of the style sheet: the style's number, its name and the words that define it.
/// </summary>
internal sealed class Hyperlink
{
	private int number;

	private readonly ValueList words = new ValueList();

	internal string Text = string.Empty;

	/// <summary>
	/// The style's number.
	/// </summary>
	internal int ahja()
	{
		return number;
	}

	/// <summary>
	/// Takes a word of the style's definition; the style number word sets the number.
	/// </summary>
	internal void Apply(ConfigOption option, int value)
	{
		if (option == ConfigOption.qaq)
		{
			number = value;
		}
		words.aepz(null, option, value);
	}
}
