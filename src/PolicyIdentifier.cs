/*
 * Holds a signature policy identifier and converts it to and from an ASN.1 sequence of two or
 * three elements: the policy identifier, the policy hash and, optionally, the qualifiers. The
 * public constructor needs both required parts and never sets qualifiers; parsing goes through
 * GetInstance.
 */
using System;

/// <summary>
/// A signature policy identifier of CAdES (SignaturePolicyId): the policy's object identifier,
/// the hash of the policy document with its algorithm, and optionally the policy's qualifiers.
/// </summary>
internal class PolicyIdentifier : Expression
{
	private readonly Expression2 sigPolicyId;

	private readonly SignedBlob sigPolicyHash;

	private readonly ArgumentList sigPolicyQualifiers;

	public PolicyIdentifier(Expression2 sigPolicyId, SignedBlob sigPolicyHash)
	{
		if (sigPolicyId == null)
		{
			throw new ArgumentNullException("sigPolicyId");
		}
		if (sigPolicyHash == null)
		{
			throw new ArgumentNullException("sigPolicyHash");
		}
		this.sigPolicyId = sigPolicyId;
		this.sigPolicyHash = sigPolicyHash;
	}

	private PolicyIdentifier(ArgumentList seq)
	{
		// Only two or three elements are accepted; a third element is read as the qualifiers.
		if (seq.GetCount() != 2 && seq.GetCount() != 3)
		{
			throw new ArgumentException("Bad sequence size: " + seq.GetCount(), "seq");
		}
		sigPolicyId = Expression2.GetInstance(seq[0]);
		sigPolicyHash = SignedBlob.FromObject(seq[1]);
		if (seq.GetCount() > 2)
		{
			sigPolicyQualifiers = ArgumentList.GetInstance(seq[2]);
		}
	}

	public static PolicyIdentifier GetInstance(object obj)
	{
		// Null comes back as null and an existing instance comes back unchanged; anything else is
		// parsed as a sequence.
		if (obj == null || obj is PolicyIdentifier)
		{
			return (PolicyIdentifier)obj;
		}
		return new PolicyIdentifier(ArgumentList.GetInstance(obj));
	}

	public Expression2 GetSigPolicyId()
	{
		return sigPolicyId;
	}

	public SignedBlob GetSigPolicyHash()
	{
		return sigPolicyHash;
	}

	public override Node2 ToAsn1Object()
	{
		// With no qualifiers the sequence has two elements, so a parsed two-element value is
		// written back as two.
		if (sigPolicyQualifiers == null)
		{
			return new NodeWrapper(sigPolicyId, sigPolicyHash);
		}
		return new NodeWrapper(sigPolicyId, sigPolicyHash, sigPolicyQualifiers);
	}
}
