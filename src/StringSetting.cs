using System.Text;

/// <summary>
/// A shape property holding text.
/// </summary>
internal sealed class StringSetting : FieldIndex
{
	private string value = string.Empty;

	public StringSetting(string name)
		: base(name)
	{
		this.valueKind = PropertyType.Text;
	}

	protected override string ReadStringCore()
	{
		return this.value;
	}

	protected override void WriteCore(string value)
	{
		// Null is stored as empty, so neither ReadStringCore nor AppendValue ever sees null.
		this.value = value ?? string.Empty;
	}

	protected internal override void AppendValue(StringBuilder builder)
	{
		FileInputStep.AppendText(builder, this.value);
	}
}
