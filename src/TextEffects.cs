using System.Text;

/// <summary>
/// A named mark in the text (the effect destinations): written as an opening mark where it starts
/// and as a closing mark where it ends.
/// </summary>
internal sealed class TextEffects : FormatBase2
{
	private readonly ValueList words = new ValueList();

	private string text = string.Empty;

	internal void Apply(ConfigOption option, int value)
	{
		words.aepz(null, option, value);
	}

	internal void SetText(string value)
	{
		text = value ?? string.Empty;
	}

	internal string GetText()
	{
		return text;
	}

	internal override void WriteTo(CommandSink sink, StringBuilder builder)
	{
		tpz(sink, builder, true);
	}

	/// <summary>
	/// Writes the opening mark (start) or the closing mark (not start), each an ignorable group.
	/// </summary>
	internal void tpz(CommandSink sink, StringBuilder builder, bool start)
	{
		ConfigOption.GroupStart.AppendTo(builder);
		ConfigOption.Ignorable.AppendTo(builder);
		(start ? ConfigOption.EffectStart : ConfigOption.EffectEnd).AppendTo(builder);
		words.WriteTo(sink, builder);
		builder.Append(' ');
		FileInputStep.AppendText(builder, text);
		ConfigOption.GroupEnd.AppendTo(builder);
	}
}
