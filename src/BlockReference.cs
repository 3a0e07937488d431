/*
 * Wraps one of two alternatives: an ArgumentList block, carried under tag 0, or a ReferenceValue,
 * carried under tag 1. Parsing reads the tag from the sequence's first element and fills exactly
 * one of the two fields. Serialising writes back whichever field is set, under its tag.
 */
using System;

internal sealed class BlockReference
	: Expression
{
	private ArgumentList block;
	private ReferenceValue reference;

	/// <summary>
	/// Expects an ArgumentList whose first element is a Descriptor. Any other tag number throws an
	/// ArgumentException.
	/// </summary>
	private BlockReference(object obj)
	{
		ArgumentList seq = (ArgumentList)obj;
		Descriptor tagged = (Descriptor)seq[0];

		if (tagged.GetTagNo() == 0)
		{
			// The tagged content is read with the explicit flag set to true.
			block = ArgumentList.GetInstance((ExternalRef)tagged, true);
		}
		else if (tagged.GetTagNo() == 1)
		{
			reference = ReferenceValue.From(tagged);
		}
		else
		{
			throw new ArgumentException(StringTable.GetString2(1267926059), StringTable.GetString2(1267926040));
		}
	}

	public BlockReference(ArgumentList block)
	{
		this.block = block;
	}

	public BlockReference(ReferenceValue reference)
	{
		this.reference = reference;
	}

	/// <summary>
	/// Returns null or an existing BlockReference unchanged. An ArgumentList is parsed, and any
	/// other type throws.
	/// </summary>
	public static BlockReference From(object obj)
	{
		if (obj == null || obj is BlockReference)
			return (BlockReference)obj;

		if (obj is ArgumentList)
			return new BlockReference(obj);

		throw new ArgumentException(StringTable.GetString2(1267926037) + obj.GetType().Name, StringTable.GetString2(1267926489));
	}

	public ArgumentList GetBlock()
	{
		return block;
	}

	public ReferenceValue GetReference()
	{
		return reference;
	}

	public override Node2 ToAsn1Object()
	{
		NodeCollection2 v = new NodeCollection2(Array.Empty<Expression>());

		// The block takes precedence whenever it is non-null. The reference is written only when
		// no block is set.
		if (block != null)
		{
			v.Add(new Expression[] { new Descriptor(0, block) });
		}
		else
		{
			v.Add(new Expression[] { new Descriptor(1, reference) });
		}

		return new NodeWrapper(v);
	}
}
