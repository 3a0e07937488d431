using System;

/// <summary>
/// An X.509 GeneralName: a name of one of nine kinds, told apart by its context tag: 0 other
/// name, 1 e-mail address, 2 DNS name, 3 X.400 address, 4 directory name, 5 EDI party name, 6 URI,
/// 7 IP address, 8 registered identifier. Only the directory name is tagged explicitly.
/// </summary>
internal class Element3 : Expression, IDescribable
{
	private readonly int tag;

	private readonly Expression name;

	public Element3(NameReference2 directoryName)
	{
		tag = 4;
		name = directoryName;
	}

	public Element3(int tag, Expression name)
	{
		this.tag = tag;
		this.name = name;
	}

	public static Element3 fgw(object obj)
	{
		if (obj == null || obj is Element3)
		{
			return (Element3)obj;
		}
		if (obj is ExternalRef)
		{
			ExternalRef tagged = (ExternalRef)obj;
			int tag = tagged.GetTagNo();
			switch (tag)
			{
				case 0:
				case 3:
				case 5:
					return new Element3(tag, ArgumentList.GetInstance(tagged, false));
				case 1:
				case 2:
				case 6:
					return new Element3(tag, PlainName.ygp(tagged, false));
				case 4:
					return new Element3(tag, NameReference2.GetInstance(tagged, true));
				case 7:
					return new Element3(tag, ByteSource.GetInstance(tagged, false));
				case 8:
					Node2 inner = tagged.GetObject();
					return new Element3(tag, inner is Expression2 ? inner : new Expression2(ByteSource.GetInstance(inner).GetOctets()));
			}
		}
		if (obj is byte[])
		{
			return fgw(Node2.FromBytes((byte[])obj));
		}
		throw new ArgumentException("unknown object in GetInstance: " + obj.GetType().Name, "obj");
	}

	public static Element3 fgw(ExternalRef obj, bool explicitly)
	{
		return fgw(ExternalRef.GetInstance(obj, true));
	}

	/// <summary>
	/// The kind of name: its tag number.
	/// </summary>
	public int fgw()
	{
		return tag;
	}

	public Expression ahgi()
	{
		return name;
	}

	public override Node2 ToAsn1Object()
	{
		return new Descriptor(tag == 4, tag, name);
	}

	public override string ToString()
	{
		return tag + ": " + name;
	}
}
