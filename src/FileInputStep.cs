using System.Text;

/// <summary>
/// A run of plain text in the rich-text model.
/// </summary>
internal sealed class FileInputStep : FormatBase2
{
	private readonly string text;

	internal FileInputStep(string text)
	{
		this.text = text ?? string.Empty;
	}

	internal string GetText()
	{
		return text;
	}

	/// <summary>
	/// Appends the text as rich text.
	/// </summary>
	internal void AppendText(StringBuilder builder)
	{
		AppendText(builder, text);
	}

	internal override void WriteTo(CommandSink sink, StringBuilder builder)
	{
		AppendText(builder);
	}

	/// <summary>
	/// Appends text as rich text: a backslash or a brace gets a backslash before it, and a character
	/// outside ASCII is written as its Unicode number followed by a one-character stand-in. For
	/// example "a{b}" is written a\{b\}.
	/// </summary>
	internal static void AppendText(StringBuilder builder, string value)
	{
		foreach (char c in value)
		{
			if (c == '\\' || c == '{' || c == '}')
			{
				builder.Append('\\');
				builder.Append(c);
			}
			else if (c > 127)
			{
				ConfigOption.Unicode.AppendTo(builder, (short)c, true);
				builder.Append('?');
			}
			else
			{
				builder.Append(c);
			}
		}
	}
}
