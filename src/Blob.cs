using System.Text;

/// <summary>
/// A picture: its picture words (format, size, scale), its properties and its bytes.
/// </summary>
internal sealed class Blob : FormatBase2
{
	private readonly ValueList words = new ValueList();

	private readonly ArrayValue properties = new ArrayValue();

	internal byte[] Data;

	internal void Apply(ConfigOption option, int value)
	{
		words.aepz(null, option, value);
	}

	internal ArrayValue Properties()
	{
		return properties;
	}

	/// <summary>
	/// Writes the picture group: its words, its properties as an ignorable group, and its bytes in
	/// hexadecimal.
	/// </summary>
	internal override void WriteTo(CommandSink sink, StringBuilder builder)
	{
		ConfigOption.GroupStart.AppendTo(builder);
		ConfigOption.Picture.AppendTo(builder);
		words.WriteTo(sink, builder);
		if (properties.Count() > 0)
		{
			ConfigOption.GroupStart.AppendTo(builder);
			ConfigOption.Ignorable.AppendTo(builder);
			ConfigOption.Option311.AppendTo(builder);
			properties.WriteTo(builder);
			ConfigOption.GroupEnd.AppendTo(builder);
		}
		builder.Append('\n');
		if (Data != null)
		{
			foreach (byte b in Data)
			{
				builder.Append(b.ToString("x2"));
			}
		}
		ConfigOption.GroupEnd.AppendTo(builder);
	}
}
