using System;
using System.Collections;

/// <summary>
/// An ASN.1 SEQUENCE: an ordered list of values. Equality compares the elements in order by their
/// primitive forms.
/// </summary>
internal abstract class ArgumentList : Node2, IEnumerable
{
	private readonly IList elements;

	protected internal ArgumentList(int capacity)
	{
		elements = Platform.CreateArrayList(capacity);
	}

	/// <summary>
	/// Null and sequences pass through; a structure is replaced by its primitive form, which must
	/// be a sequence.
	/// </summary>
	public static ArgumentList GetInstance(object obj)
	{
		if (obj == null || obj is ArgumentList)
		{
			return (ArgumentList)obj;
		}
		if (obj is Expression)
		{
			Node2 primitive = ((Expression)obj).ToAsn1Object();
			if (primitive is ArgumentList)
			{
				return (ArgumentList)primitive;
			}
		}
		throw new ArgumentException("unknown object in GetInstance: " + obj.GetType().FullName, "obj");
	}

	/// <summary>
	/// An explicit tag must hold the sequence itself. An implicit tag holds the sequence's
	/// elements: a single element read as explicit becomes a one-element sequence.
	/// </summary>
	public static ArgumentList GetInstance(ExternalRef obj, bool explicitly)
	{
		Node2 inner = obj.GetObject();
		if (explicitly)
		{
			if (!obj.IsExplicit())
			{
				throw new ArgumentException("object implicit - explicit expected.");
			}
			return (ArgumentList)inner;
		}
		if (obj.IsExplicit())
		{
			return new NodeWrapper(inner);
		}
		if (inner is ArgumentList)
		{
			return (ArgumentList)inner;
		}
		throw new ArgumentException("unknown object in GetInstance: " + obj.GetType().FullName, "obj");
	}

	public virtual IEnumerator GetEnumerator()
	{
		return elements.GetEnumerator();
	}

	public virtual Expression this[int index]
	{
		get { return (Expression)elements[index]; }
	}

	public virtual int GetCount()
	{
		return elements.Count;
	}

	protected internal void AddElement(Expression item)
	{
		elements.Add(item);
	}

	/// <summary>
	/// The DER encodings of the elements, one after another: the contents of the sequence.
	/// </summary>
	internal byte[] EncodeElements()
	{
		System.IO.MemoryStream stream = new System.IO.MemoryStream();
		CipherState inner = new CipherState(stream);
		foreach (object item in elements)
		{
			inner.WriteObject(item);
		}
		return stream.ToArray();
	}

	/// <summary>
	/// Order-sensitive: start from the count, then multiply by 17 and XOR each element.
	/// </summary>
	protected override int ComputeHashCode()
	{
		int hash = GetCount();
		foreach (object item in this)
		{
			hash *= 17;
			hash ^= item == null ? DescriptorDefaults.Empty2.GetHashCode() : item.GetHashCode();
		}
		return hash;
	}

	protected override bool ContentEquals(Node2 other)
	{
		ArgumentList that = other as ArgumentList;
		if (that == null || GetCount() != that.GetCount())
		{
			return false;
		}
		for (int i = 0; i < GetCount(); i++)
		{
			Node2 left = (this[i] ?? DescriptorDefaults.Empty2).ToAsn1Object();
			Node2 right = (that[i] ?? DescriptorDefaults.Empty2).ToAsn1Object();
			if (!left.Equals(right))
			{
				return false;
			}
		}
		return true;
	}

	public override string ToString()
	{
		return TextFormatter.Format(elements);
	}
}
