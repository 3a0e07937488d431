using System;

/// <summary>
/// An IssuerSerial: the issuer's names, the serial number, and optionally the issuer's unique
/// identifier.
/// </summary>
internal class Handle : Expression
{
	private readonly Literal issuer;

	private readonly CountValue serial;

	private readonly ByteBlock issuerUid;

	public Handle(Literal issuer, CountValue serial)
	{
		this.issuer = issuer;
		this.serial = serial;
	}

	private Handle(ArgumentList seq)
	{
		if (seq.GetCount() != 2 && seq.GetCount() != 3)
		{
			throw new ArgumentException("Bad sequence size: " + seq.GetCount());
		}
		issuer = Literal.GetInstance(seq[0]);
		serial = CountValue.GetInstance(seq[1]);
		if (seq.GetCount() == 3)
		{
			issuerUid = ByteBlock.GetInstance(seq[2]);
		}
	}

	public static Handle GetInstance(object obj)
	{
		if (obj == null || obj is Handle)
		{
			return (Handle)obj;
		}
		return new Handle(ArgumentList.GetInstance(obj));
	}

	public static Handle GetInstance(ExternalRef obj, bool explicitly)
	{
		return GetInstance(ArgumentList.GetInstance(obj, explicitly));
	}

	/// <summary>
	/// The issuer's names.
	/// </summary>
	public Literal ywn()
	{
		return issuer;
	}

	/// <summary>
	/// The serial number.
	/// </summary>
	public CountValue akue()
	{
		return serial;
	}

	public override Node2 ToAsn1Object()
	{
		if (issuerUid == null)
		{
			return new NodeWrapper(issuer, serial);
		}
		return new NodeWrapper(issuer, serial, issuerUid);
	}
}
