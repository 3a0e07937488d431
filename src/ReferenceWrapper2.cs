/*
 * Holds a single Expression built from a KeyValueEntry, a Node2, or a ByteSource placed in a
 * Descriptor with false and 0, and passes ToAsn1Object straight to it. Wrap turns loose objects
 * into this wrapper. Unwrap returns the target, passing an ExternalRef target through
 * ByteSource.GetInstance first.
 */
using System;

internal sealed class ReferenceWrapper2 : Expression, IDescribable
{
	/// <summary>The wrapped element.</summary>
	private Expression target;

	public ReferenceWrapper2(KeyValueEntry range)
	{
		target = range;
	}

	public ReferenceWrapper2(ByteSource source)
	{
		target = new Descriptor(
			false,
			0,
			source);
	}

	public ReferenceWrapper2(Node2 node)
	{
		target = node;
	}

	/// <summary>
	/// null and existing wrappers come back unchanged. Any other unsupported type throws
	/// ArgumentException with the type's name appended.
	/// </summary>
	public static ReferenceWrapper2 Wrap(object value)
	{
		ReferenceWrapper2 result;

		if (null == value || value is ReferenceWrapper2)
		{
			result = (ReferenceWrapper2)value;
		}
		else if (value is KeyValueEntry)
		{
			result = new ReferenceWrapper2((KeyValueEntry)value);
		}
		else if (value is ByteSource)
		{
			result = new ReferenceWrapper2((ByteSource)value);
		}
		else if (value is Node2)
		{
			result = new ReferenceWrapper2((Node2)value);
		}
		else
		{
			throw new System.ArgumentException(StringTable.GetString2(1267934404) + value.GetType().Name);
		}

		return result;
	}

	public bool IsExternal()
	{
		// Return the state of the wrapped element without resolving it.
		bool result = (object)target is ExternalRef;
		return result;
	}

	public Expression Unwrap()
	{
		Expression result;

		bool isExternal = (object)target is ExternalRef;
		if (isExternal)
		{
			result = ByteSource.GetInstance((ExternalRef)(object)target, false);
		}
		else
		{
			result = target;
		}

		return result;
	}

	public override Node2 ToAsn1Object()
	{
		Node2 token = target.ToAsn1Object();
		return token;
	}
}
