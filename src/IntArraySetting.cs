using System.Text;

/// <summary>
/// A shape property holding a list of numbers, written as the element size in bytes (4), the count
/// and the numbers, separated by semicolons: 4;3;10;20;30.
/// </summary>
internal sealed class IntArraySetting : FieldIndex
{
	private int[] value;

	public IntArraySetting(string name)
		: base(name)
	{
		this.valueKind = PropertyType.IntArray;
	}

	protected override int[] ReadIntArrayCore()
	{
		return this.value;
	}

	protected override void WriteCore(int[] value)
	{
		this.value = value;
	}

	protected internal override void AppendValue(StringBuilder builder)
	{
		int count = (this.value == null) ? 0 : this.value.Length;
		builder.Append(4).Append(';').Append(count);
		for (int i = 0; i < count; i++)
		{
			builder.Append(';').Append(this.value[i]);
		}
	}
}
