using System.Text;

/// <summary>
/// A shape property holding a whole number. Given an initial value, the setting is locked.
/// </summary>
internal sealed class IntSetting : FieldIndex
{
	private int value;

	public IntSetting(string name)
		: base(name)
	{
		this.valueKind = PropertyType.Integer;
	}

	public IntSetting(string name, int value)
		: this(name)
	{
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

	protected internal override void AppendValue(StringBuilder builder)
	{
		builder.Append(this.value);
	}
}
