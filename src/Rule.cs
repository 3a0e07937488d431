using System;

/// <summary>
/// The PKCS #12 MacData: the MAC as a digest info, its salt, and the iteration count (1 when left
/// out).
/// </summary>
internal class Rule : Expression
{
	private readonly SignedBlob digInfo;

	private readonly byte[] salt;

	private readonly BigNumber iterationCount;

	public Rule(SignedBlob digInfo, byte[] salt, int iterationCount)
	{
		this.digInfo = digInfo;
		this.salt = ArrayCopier.ajjz(salt);
		this.iterationCount = BigNumber.ValueOf(iterationCount);
	}

	private Rule(ArgumentList seq)
	{
		digInfo = SignedBlob.FromObject(seq[0]);
		salt = ArrayCopier.ajjz(ByteSource.GetInstance(seq[1]).GetOctets());
		iterationCount = seq.GetCount() == 3 ? CountValue.GetInstance(seq[2]).GetValue() : BigNumber.One;
	}

	public static Rule Parse(object obj)
	{
		if (obj == null || obj is Rule)
		{
			return (Rule)obj;
		}
		return new Rule(ArgumentList.GetInstance(obj));
	}

	public SignedBlob GetMac()
	{
		return digInfo;
	}

	public byte[] GetSalt()
	{
		return ArrayCopier.ajjz(salt);
	}

	public BigNumber GetIterationCount()
	{
		return iterationCount;
	}

	/// <summary>
	/// An iteration count of 1 is the default and is left out.
	/// </summary>
	public override Node2 ToAsn1Object()
	{
		if (iterationCount.Equals(BigNumber.One))
		{
			return new NodeWrapper(digInfo, new CellRefHandle(salt));
		}
		return new NodeWrapper(digInfo, new CellRefHandle(salt), new CountValue(iterationCount));
	}
}
