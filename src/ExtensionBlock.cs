/*
 * Holds a versioned record with an optional tagged header, a set of items, a hash and an optional
 * tagged extra set. The public constructor derives the kind value from its inputs. The sequence
 * constructor reads kind, header, items, hash and extra back positionally. ToAsn1Object writes
 * them in that same order, with tags 0 and 1 and the same false flag the parser uses.
 */
using System;

internal sealed class ExtensionBlock
	: Expression
{
	private CountValue kind;
	private HeaderSignature header;
	private Annotation items;
	private ComponentSpec hash;
	private Annotation extra;

	public ExtensionBlock(HeaderSignature header, Annotation items, ComponentSpec hash, Annotation extra)
	{
		// Kind is 2 whenever a header or extra set is present. Otherwise it stays 0 unless any
		// item's own kind differs from 0. For example, item kinds 0, 0, 3 give 2.
		if (header != null || extra != null)
		{
			kind = new CountValue(2);
		}
		else
		{
			kind = new CountValue(0);
			// This loop runs only when header and extra are both null, and it needs items to be
			// non-null.
			foreach (object item in items)
			{
				EncryptedPayload payload = EncryptedPayload.From(item);
				if (!payload.GetKind().Equals(kind))
				{
					kind = new CountValue(2);
					break;
				}
			}
		}

		this.header = header;
		this.items = items;
		this.hash = hash;
		this.extra = extra;
	}

	public ExtensionBlock(ArgumentList seq)
	{
		int index = 0;
		// Kind is taken as stored and is not recomputed from the parsed fields.
		kind = (CountValue)seq[index++];

		object tmp = seq[index++];
		// A tagged element in the second position is the optional header; otherwise that element
		// is already the item set.
		if (tmp is ExternalRef)
		{
			header = HeaderSignature.FromTagged((ExternalRef)tmp, false);
			tmp = seq[index++];
		}

		items = Annotation.CastToSet(tmp);
		hash = ComponentSpec.From(seq[index++]);

		// An element left over after the hash is treated as the tagged extra set.
		if (seq.GetCount() > index)
		{
			extra = Annotation.CreateSet((ExternalRef)seq[index], false);
		}
	}

	public static ExtensionBlock FromTagged(ExternalRef obj, bool explicitly)
	{
		return From(ArgumentList.GetInstance(obj, explicitly));
	}

	public static ExtensionBlock From(object obj)
	{
		// Returns null or an existing ExtensionBlock unchanged. An ArgumentList is parsed, and any
		// other type throws.
		if (obj == null || obj is ExtensionBlock)
			return (ExtensionBlock)obj;

		if (obj is ArgumentList)
			return new ExtensionBlock((ArgumentList)obj);

		throw new ArgumentException(StringTable.GetString2(1267939474) + obj.GetType().Name);
	}

	public CountValue GetKind()
	{
		return kind;
	}

	public HeaderSignature GetHeader()
	{
		return header;
	}

	public Annotation GetItems()
	{
		return items;
	}

	public ComponentSpec GetHash()
	{
		return hash;
	}

	public Annotation GetExtra()
	{
		return extra;
	}

	public override Node2 ToAsn1Object()
	{
		NodeCollection2 v = new NodeCollection2(new Expression[] { kind });

		if (header != null)
		{
			v.Add(new Expression[] { new Descriptor(false, 0, header) });
		}

		v.Add(new Expression[] { items, hash });

		if (extra != null)
		{
			v.Add(new Expression[] { new Descriptor(false, 1, extra) });
		}

		return new SyntaxGroup(v);
	}
}
