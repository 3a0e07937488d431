using System.Drawing;
using System.Text;

/// <summary>
/// A shape property holding a color. As a number the color is red + 256 * green + 65536 * blue.
/// Given an initial color, the setting is locked.
/// </summary>
internal sealed class ColorSetting : FieldIndex
{
	private Color value = Color.Empty;

	public ColorSetting(string name)
		: base(name)
	{
		this.valueKind = PropertyType.Color;
	}

	public ColorSetting(string name, Color value)
		: this(name)
	{
		this.value = value;
		this.isLocked = true;
	}

	protected override Color ReadColorCore()
	{
		return this.value;
	}

	protected override void WriteCore(Color value)
	{
		this.value = value;
	}

	protected override int ReadIntCore()
	{
		return this.value.R | (this.value.G << 8) | (this.value.B << 16);
	}

	protected override void WriteCore(int value)
	{
		this.value = Color.FromArgb(value & 0xFF, (value >> 8) & 0xFF, (value >> 16) & 0xFF);
	}

	protected internal override void AppendValue(StringBuilder builder)
	{
		builder.Append(ReadIntCore());
	}
}
