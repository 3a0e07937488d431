/*
 * Holds a CMS OtherKeyAttribute as an identifier with an optional value, built from its parts or,
 * through orz, from a decoded sequence, and encodes it back as a sequence of one or two elements.
 */
using System;

/// <summary>
/// A CMS OtherKeyAttribute: an attribute's identifier and, optionally, its value.
/// </summary>
internal class NameReference3 : Expression
{
	private readonly Expression2 keyAttrId;

	private readonly Expression keyAttr;

	public NameReference3(Expression2 keyAttrId, Expression keyAttr)
	{
		this.keyAttrId = keyAttrId;
		this.keyAttr = keyAttr;
	}

	private NameReference3(ArgumentList seq)
	{
		// The first element is the identifier; a second, if present, is the value, and any further
		// elements are dropped.
		keyAttrId = Expression2.GetInstance(seq[0]);
		if (seq.GetCount() > 1)
		{
			keyAttr = seq[1];
		}
	}

	public static NameReference3 orz(object obj)
	{
		if (obj == null || obj is NameReference3)
		{
			return (NameReference3)obj;
		}
		if (obj is ArgumentList)
		{
			return new NameReference3((ArgumentList)obj);
		}
		throw new ArgumentException("unknown object in factory: " + obj.GetType().Name, "obj");
	}

	public Expression2 GetKeyAttrId()
	{
		return keyAttrId;
	}

	public Expression GetKeyAttr()
	{
		return keyAttr;
	}

	public override Node2 ToAsn1Object()
	{
		return keyAttr == null ? new NodeWrapper(keyAttrId) : new NodeWrapper(keyAttrId, keyAttr);
	}
}
