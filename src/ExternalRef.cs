using System;

/// <summary>
/// A context-tagged ASN.1 value ([n]). An explicit tag wraps the whole encoding of its value; an
/// implicit tag replaces the value's own tag. A CHOICE (IDescribable) is always tagged explicitly.
/// </summary>
internal abstract class ExternalRef : Node2
{
	internal readonly int tagNo;

	internal readonly bool explicitly;

	internal readonly Expression obj;

	protected ExternalRef(bool explicitly, int tagNo, Expression obj)
	{
		this.explicitly = explicitly || obj is IDescribable;
		this.tagNo = tagNo;
		this.obj = obj;
	}

	public static ExternalRef GetInstance(object obj)
	{
		if (obj == null || obj is ExternalRef)
		{
			return (ExternalRef)obj;
		}
		throw new ArgumentException("unknown object in GetInstance: " + obj.GetType().Name, "obj");
	}

	/// <summary>
	/// A tagged value inside an explicit tag.
	/// </summary>
	public static ExternalRef GetInstance(ExternalRef obj, bool explicitly)
	{
		if (explicitly)
		{
			return (ExternalRef)obj.GetObject();
		}
		throw new ArgumentException("implicitly tagged tagged object");
	}

	public int GetTagNo()
	{
		return tagNo;
	}

	public bool IsExplicit()
	{
		return explicitly;
	}

	/// <summary>
	/// The tagged value's primitive form, or null when nothing is tagged.
	/// </summary>
	public Node2 GetObject()
	{
		return obj == null ? null : obj.ToAsn1Object();
	}

	protected override bool ContentEquals(Node2 other)
	{
		ExternalRef that = other as ExternalRef;
		if (that == null || tagNo != that.tagNo || explicitly != that.explicitly)
		{
			return false;
		}
		return obj == null ? that.obj == null : that.obj != null && obj.ToAsn1Object().Equals(that.obj.ToAsn1Object());
	}

	protected override int ComputeHashCode()
	{
		int hash = tagNo;
		if (obj != null)
		{
			hash ^= obj.GetHashCode();
		}
		return hash;
	}

	public override string ToString()
	{
		return "[" + tagNo + "]" + obj;
	}
}
