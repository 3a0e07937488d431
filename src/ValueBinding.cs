/*
 * Exposes four typed properties, each reading or writing one entry of a RangeParser under the key
 * fixed at construction; the binding itself holds no values.
 */
using System.Drawing;

internal sealed class ValueBinding : BindingBase
{
	private RangeParser parser;

	private ValueKey key;

	public ValueBinding(RangeParser A_0, ValueKey A_1)
	{
		parser = A_0;
		key = A_1;
	}

	public PrimaryPayload Primary
	{
		get
		{
			return parser.GetPrimary(key);
		}
		set
		{
			// Each setter uses the Set overload that matches the value's type.
			parser.Set(key, value);
		}
	}

	public SecondaryPayload Secondary
	{
		get
		{
			return parser.GetSecondary(key);
		}
		set
		{
			parser.Set(key, value);
		}
	}

	public int Index
	{
		get
		{
			return parser.GetIndex(key);
		}
		set
		{
			parser.Set(key, value);
		}
	}

	public Color Tint
	{
		get
		{
			return parser.GetTint(key);
		}
		set
		{
			parser.Set(key, value);
		}
	}
}
