using System;

/// <summary>
/// An X.509 SubjectPublicKeyInfo (RFC 5280, 4.1.2.7): the key's algorithm and the key as a bit
/// string.
/// </summary>
internal sealed class ContextRef : Expression
{
	private readonly ArgumentList seq;

	private ContextRef(ArgumentList seq)
	{
		if (seq.GetCount() != 2)
		{
			throw new ArgumentException("Bad sequence size: " + seq.GetCount());
		}
		AlgorithmParameters.GetInstance(seq[0]);
		ByteBlock.GetInstance(seq[1]);
		this.seq = seq;
	}

	public static ContextRef zyk(object obj)
	{
		if (obj == null || obj is ContextRef)
		{
			return (ContextRef)obj;
		}
		return new ContextRef(ArgumentList.GetInstance(obj));
	}

	/// <summary>
	/// The DER encoding.
	/// </summary>
	public byte[] ttw()
	{
		return GetEncoded();
	}

	public override Node2 ToAsn1Object()
	{
		return seq;
	}
}
