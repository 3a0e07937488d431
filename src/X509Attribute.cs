/*
 * Holds an attribute's type and value set, built directly or by aamv(object) from a two-element
 * sequence, and wraps both back into one node.
 */
using System;

/// <summary>
/// An X.509 attribute: its type and a set of values.
/// </summary>
internal class X509Attribute : Expression
{
	private readonly Expression2 attrType;

	private readonly Annotation attrValues;

	public X509Attribute(Expression2 attrType, Annotation attrValues)
	{
		this.attrType = attrType;
		this.attrValues = attrValues;
	}

	private X509Attribute(ArgumentList seq)
	{
		if (seq.GetCount() != 2)
		{
			throw new ArgumentException("Bad sequence size: " + seq.GetCount());
		}
		attrType = Expression2.GetInstance(seq[0]);
		attrValues = Annotation.CastToSet(seq[1]);
	}

	/// <summary>
	/// Null and existing X509Attribute objects are returned as they are; anything else is read as a
	/// sequence, and a count other than two throws.
	/// </summary>
	public static X509Attribute aamv(object obj)
	{
		if (obj == null || obj is X509Attribute)
		{
			return (X509Attribute)obj;
		}
		return new X509Attribute(ArgumentList.GetInstance(obj));
	}

	public Expression2 aamv()
	{
		return attrType;
	}

	public Annotation alcx()
	{
		return attrValues;
	}

	public override Node2 ToAsn1Object()
	{
		return new NodeWrapper(attrType, attrValues);
	}
}
