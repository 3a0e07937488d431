using System.Text;

/// <summary>
/// One tab stop of a paragraph: the words that describe it, the last of which is its position.
/// </summary>
internal sealed class GroupNode
{
	private readonly ElementState owner;

	private readonly ValueList words = new ValueList();

	internal GroupNode(ElementState owner)
	{
		this.owner = owner;
	}

	/// <summary>
	/// The paragraph state the tab stop belongs to.
	/// </summary>
	internal ElementState Owner()
	{
		return owner;
	}

	/// <summary>
	/// Takes the words of another tab stop.
	/// </summary>
	internal void iic(GroupNode source)
	{
		words.aepz(source.words);
	}

	internal void iic(CommandSink sink, ConfigOption option, int value)
	{
		words.aepz(sink, option, value);
	}

	internal void iic(CommandSink sink, StringBuilder builder)
	{
		words.WriteTo(sink, builder);
	}
}
