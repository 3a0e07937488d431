using System.Collections.Generic;
using System.Text;

/// <summary>
/// The property table of a shape or picture: one value for each property (FieldIndex) used, kept in
/// the order first used.
/// </summary>
internal sealed class ArrayValue
{
	private readonly List<FieldIndex> values = new List<FieldIndex>();

	/// <summary>
	/// This table's value of a property. A property not yet used gets a copy of the property's
	/// default.
	/// </summary>
	internal FieldIndex this[FieldIndex property]
	{
		get
		{
			foreach (FieldIndex value in values)
			{
				if (value.Name() == property.Name())
				{
					return value;
				}
			}
			FieldIndex copy = property.Copy();
			values.Add(copy);
			return copy;
		}
	}

	internal int Count()
	{
		return values.Count;
	}

	/// <summary>
	/// Writes each value as a property group holding the property's name and its value.
	/// </summary>
	internal void WriteTo(StringBuilder builder)
	{
		foreach (FieldIndex value in values)
		{
			ConfigOption.GroupStart.AppendTo(builder);
			ConfigOption.ShapeProperty.AppendTo(builder);
			ConfigOption.GroupStart.AppendTo(builder);
			ConfigOption.PropertyName.AppendTo(builder);
			builder.Append(' ');
			FileInputStep.AppendText(builder, value.Name());
			ConfigOption.GroupEnd.AppendTo(builder);
			ConfigOption.GroupStart.AppendTo(builder);
			ConfigOption.PropertyValue.AppendTo(builder);
			builder.Append(' ');
			value.AppendValue(builder);
			ConfigOption.GroupEnd.AppendTo(builder);
			ConfigOption.GroupEnd.AppendTo(builder);
		}
	}

	internal void vmf(StringBuilder builder)
	{
		WriteTo(builder);
	}
}
