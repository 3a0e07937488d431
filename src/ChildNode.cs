/*
 * Reads a ProfessionInfo sequence by position into fields and writes it back in the same order.
 */
using System;

/// <summary>
/// A ProfessionInfo of the ISIS-MTT admissions: an optional naming authority under an explicit
/// [0], the professions as directory strings, optionally their identifiers, a registration number
/// and further octets, in that order.
/// </summary>
internal class ChildNode : Expression
{
	private readonly TaggedName namingAuthority;

	private readonly ArgumentList professionItems;

	private readonly ArgumentList professionOids;

	private readonly string registrationNumber;

	private readonly ByteSource addProfessionInfo;

	private ChildNode(ArgumentList seq)
	{
		// Five is one slot for each field.
		if (seq.GetCount() > 5)
		{
			throw new ArgumentException("Bad sequence size: " + seq.GetCount());
		}
		int i = 0;
		if (seq[i] is ExternalRef)
		{
			ExternalRef tagged = (ExternalRef)seq[i++];
			// Only tag 0 is accepted; any other tag throws.
			if (tagged.GetTagNo() != 0)
			{
				throw new ArgumentException("Bad tag number: " + tagged.GetTagNo());
			}
			namingAuthority = TaggedName.FromToken(tagged, true);
		}
		professionItems = ArgumentList.GetInstance(seq[i++]);
		// Each optional element is taken only when its type matches at the current position, so
		// the order is enforced. For example, [list, ByteSource, StringLiteral] takes the items
		// and then the ByteSource at index 1, which leaves i at 2 with a StringLiteral still
		// there, so the check below throws.
		if (i < seq.GetCount() && seq[i] is ArgumentList)
		{
			professionOids = (ArgumentList)seq[i++];
		}
		if (i < seq.GetCount() && seq[i] is StringLiteral)
		{
			registrationNumber = ((StringLiteral)seq[i++]).GetLabel();
		}
		if (i < seq.GetCount() && seq[i] is ByteSource)
		{
			addProfessionInfo = (ByteSource)seq[i++];
		}
		if (i < seq.GetCount())
		{
			throw new ArgumentException("Bad object encountered: " + seq[i].GetType().Name);
		}
	}

	/// <summary>
	/// Null and an existing instance come back unchanged, a list is parsed, and anything else
	/// throws.
	/// </summary>
	public static ChildNode unb(object obj)
	{
		if (obj == null || obj is ChildNode)
		{
			return (ChildNode)obj;
		}
		if (obj is ArgumentList)
		{
			return new ChildNode((ArgumentList)obj);
		}
		throw new ArgumentException("illegal object in GetInstance: " + obj.GetType().Name);
	}

	public TaggedName GetNamingAuthority()
	{
		return namingAuthority;
	}

	public string GetRegistrationNumber()
	{
		return registrationNumber;
	}

	public override Node2 ToAsn1Object()
	{
		NodeCollection2 items = new NodeCollection2();
		if (namingAuthority != null)
		{
			// Tag 0 here matches the tag the constructor accepts when reading, and null fields are
			// skipped so the output keeps the order it was read in.
			items.Add(new Descriptor(true, 0, namingAuthority));
		}
		items.Add(professionItems);
		if (professionOids != null)
		{
			items.Add(professionOids);
		}
		if (registrationNumber != null)
		{
			items.Add(new StringLiteral(registrationNumber, true));
		}
		if (addProfessionInfo != null)
		{
			items.Add(addProfessionInfo);
		}
		return new NodeWrapper(items);
	}
}
