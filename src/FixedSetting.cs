using System;
using System.Text;

/// <summary>
/// A shape property holding a 16.16 fixed-point number: 65536 stands for 1.0. It reads and writes
/// the raw number as an integer and the scaled one as a float.
/// </summary>
internal sealed class FixedSetting : FieldIndex
{
	private int value;

	public FixedSetting(string name, int value)
		: base(name)
	{
		this.valueKind = PropertyType.Fixed;
		this.value = value;
		this.isLocked = true;
	}

	protected override int ReadIntCore()
	{
		return this.value;
	}

	protected override void WriteCore(int value)
	{
		this.value = value;
	}

	protected override float ReadFloatCore()
	{
		return this.value / 65536f;
	}

	protected override void WriteCore(float value)
	{
		this.value = (int)Math.Round(value * 65536.0);
	}

	protected internal override void AppendValue(StringBuilder builder)
	{
		builder.Append(this.value);
	}
}
