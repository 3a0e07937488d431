/*
 * Holds three parts (an info sequence, an algorithm and a signature block), built either from the
 * parts directly or by parsing a loose object through From, and turns them back into one sequence
 * in the same order.
 */
using System;

/// <summary>
/// An X.509 attribute certificate: the signed information (kept as its sequence), the signature
/// algorithm and the signature.
/// </summary>
internal class ReferenceValue : Expression
{
	private readonly ArgumentList acinfo;

	private readonly AlgorithmParameters signatureAlgorithm;

	private readonly ByteBlock signatureValue;

	public ReferenceValue(ArgumentList acinfo, AlgorithmParameters signatureAlgorithm, ByteBlock signatureValue)
	{
		this.acinfo = acinfo;
		this.signatureAlgorithm = signatureAlgorithm;
		this.signatureValue = signatureValue;
	}

	private ReferenceValue(ArgumentList seq)
	{
		// Exactly three elements are required; any other count throws, naming the count found.
		if (seq.GetCount() != 3)
		{
			throw new ArgumentException("Bad sequence size: " + seq.GetCount());
		}
		acinfo = ArgumentList.GetInstance(seq[0]);
		signatureAlgorithm = AlgorithmParameters.GetInstance(seq[1]);
		signatureValue = ByteBlock.GetInstance(seq[2]);
	}

	/// <summary>
	/// An explicit tag gives the certificate inside it.
	/// </summary>
	public static ReferenceValue From(object obj)
	{
		// Null comes back as null, and an existing instance comes back as itself without a copy.
		if (obj == null || obj is ReferenceValue)
		{
			return (ReferenceValue)obj;
		}
		if (obj is ExternalRef)
		{
			return new ReferenceValue(ArgumentList.GetInstance((ExternalRef)obj, true));
		}
		// Any other object must convert to a sequence, which is then checked for three elements.
		return new ReferenceValue(ArgumentList.GetInstance(obj));
	}

	public ArgumentList GetACInfo()
	{
		return acinfo;
	}

	public AlgorithmParameters GetSignatureAlgorithm()
	{
		return signatureAlgorithm;
	}

	public ByteBlock GetSignatureValue()
	{
		return signatureValue;
	}

	public override Node2 ToAsn1Object()
	{
		// Writes the parts back in the order the private constructor reads them.
		return new NodeWrapper(acinfo, signatureAlgorithm, signatureValue);
	}
}
