/*
 * An Expression that wraps a ColumnSpec, made either from text through the public constructor or
 * from a ColumnRef through Wrap, and hands ToAsn1Object on to that spec.
 */
using System;

internal sealed class StringValue : Expression
{
	/// <summary>The wrapped value.</summary>
	private readonly ColumnSpec value;

	#region Constructors

	/// <summary>
	/// Reached only from Wrap, which supplies an already built ColumnSpec.
	/// </summary>
	private StringValue(ColumnSpec value)
	{
		this.value = value;
	}

	public StringValue(string text)
	{
		value = new ColumnSpec(text);
	}
	#endregion

	#region Public Methods

	public static StringValue Wrap(object value)
	{
		StringValue result;
		// null and StringValue instances pass through as they are. Any type other than ColumnRef
		// throws ArgumentException naming the type, with a second StringTable string as the
		// parameter name.
		if (null == value || value is StringValue)
		{
			result = (StringValue)value;
		}
		else if (value is ColumnRef)
		{
			result = new StringValue(ColumnSpec.Wrap(value));
		}
		else
		{
			throw new System.ArgumentException(StringTable.GetString2(1267940913) + value.GetType().Name, StringTable.GetString2(1267928278));
		}

		return result;
	}
	#endregion

	#region Friend Methods

	public ColumnSpec GetSpec()
	{
		ColumnSpec result = value;
		return result;
	}

	#endregion

	#region Overridden Methods

	public override Node2 ToAsn1Object()
	{
		Node2 token = value.ToAsn1Object();
		return token;
	}
	#endregion
}
