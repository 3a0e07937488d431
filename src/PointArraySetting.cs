using System.Drawing;
using System.Text;

/// <summary>
/// A shape property holding a list of points, written as the element size in bytes (4 for each
/// coordinate), the count and the points: 8;2;(0,0);(10,20).
/// </summary>
internal sealed class PointArraySetting : FieldIndex
{
	private readonly int coordinates;

	private Point[] value;

	public PointArraySetting(string name, int coordinates)
		: base(name)
	{
		this.valueKind = PropertyType.PointArray;
		this.coordinates = coordinates;
	}

	protected override Point[] ReadPointArrayCore()
	{
		return this.value;
	}

	protected override void WriteCore(Point[] value)
	{
		this.value = value;
	}

	protected internal override void AppendValue(StringBuilder builder)
	{
		int count = (this.value == null) ? 0 : this.value.Length;
		builder.Append(4 * this.coordinates).Append(';').Append(count);
		for (int i = 0; i < count; i++)
		{
			builder.Append(";(").Append(this.value[i].X).Append(',').Append(this.value[i].Y).Append(')');
		}
	}
}
