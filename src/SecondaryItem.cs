/*
 * Wraps a policy identifier and an optional qualifier sequence. FromObject builds one from a one-
 * or two-element sequence, and ToAsn1Object writes a sequence of the same shape back.
 */
using System;

/// <summary>
/// An X.509 PolicyInformation: a certificate policy's identifier and, optionally, its qualifiers.
/// </summary>
internal class SecondaryItem : Expression
{
	private readonly Expression2 policyIdentifier;

	private readonly ArgumentList policyQualifiers;

	public SecondaryItem(Expression2 policyIdentifier)
	{
		this.policyIdentifier = policyIdentifier;
	}

	private SecondaryItem(ArgumentList seq)
	{
		// Only one or two elements are accepted; a size of 0 or 3 throws, naming that size.
		if (seq.GetCount() < 1 || seq.GetCount() > 2)
		{
			throw new ArgumentException("Bad sequence size: " + seq.GetCount());
		}
		policyIdentifier = Expression2.GetInstance(seq[0]);
		if (seq.GetCount() > 1)
		{
			policyQualifiers = ArgumentList.GetInstance(seq[1]);
		}
	}

	public static SecondaryItem FromObject(object obj)
	{
		if (obj == null || obj is SecondaryItem)
		{
			// Null and existing instances pass through unchanged.
			return (SecondaryItem)obj;
		}
		return new SecondaryItem(ArgumentList.GetInstance(obj));
	}

	public Expression2 GetPolicyIdentifier()
	{
		return policyIdentifier;
	}

	public ArgumentList GetPolicyQualifiers()
	{
		return policyQualifiers;
	}

	public override Node2 ToAsn1Object()
	{
		// Qualifiers are written only when present, so a one-element input gives a one-element
		// output.
		return policyQualifiers == null ? new NodeWrapper(policyIdentifier) : new NodeWrapper(policyIdentifier, policyQualifiers);
	}
}
