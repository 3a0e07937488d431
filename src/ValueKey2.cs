/// <summary>
/// Base of the elliptic-curve keys: whether the key is private, and the curve's domain parameters.
/// </summary>
internal class ValueKey2 : HashAlgorithm
{
	private readonly Section2 key;

	protected ValueKey2(bool A_0, Section2 A_1)
		: base(A_0)
	{
		key = A_1;
	}

	public Section2 Key()
	{
		return key;
	}

	public override bool Equals(object A_0)
	{
		bool result;
		// Reference equality is checked first. Objects that are not ValueKey2 are never equal.
		if (A_0 == this)
		{
			result = true;
		}
		else
		{
			ValueKey2 other = A_0 as ValueKey2;
			result = ((other != null) ? KeyEquals(other) : false);
		}
		return result;
	}

	protected bool KeyEquals(ValueKey2 A_0)
	{
		// Two null keys compare equal here.
		return object.Equals(key, A_0.key) && jyr(A_0);
	}

	public override int GetHashCode()
	{
		int num = base.GetHashCode();
		// A null key leaves the base hash unchanged.
		if (key != null)
		{
			num ^= key.GetHashCode();
		}
		return num;
	}
}
