/*
 * Holds a reference made of an optional label, an optional `ColumnSpec` path, and either an
 * `Element3` or a `Handle`. `FromObject` builds one from an `ArgumentList` whose items are tagged
 * 1 to 3, and `ToAsn1Object` writes the fields back out under the same tags.
 */
using System;

internal sealed class NamedReference : Expression
{
	private readonly string label;

	private readonly ColumnSpec path;

	private readonly Element3 element;

	private readonly Handle handle;

	/// <summary>
	/// Accepts one to three items. Each item's tag selects the field it fills, and any other tag
	/// throws. For tag 3, an inner `ExternalRef` becomes the element and anything else becomes the
	/// handle. If a tag repeats, the later item wins.
	/// </summary>
	private NamedReference(ArgumentList seq)
	{
		if (seq.GetCount() < 1 || seq.GetCount() > 3)
		{
			throw new ArgumentException(StringTable.GetString2(1267941224) + seq.GetCount());
		}
		foreach (object item in seq)
		{
			ExternalRef tagged = ExternalRef.GetInstance(item);
			switch (tagged.GetTagNo())
			{
			case 1:
				label = StringLiteral.vdp(tagged, true).GetLabel();
				break;
			case 2:
				path = ColumnSpec.WrapEncoded(tagged, true);
				break;
			case 3:
			{
				Node2 inner = tagged.GetObject();
				if (inner is ExternalRef)
				{
					element = Element3.fgw(inner);
				}
				else
				{
					handle = Handle.GetInstance(inner);
				}
				break;
			}
			default:
				throw new ArgumentException(StringTable.GetString2(1267928248) + tagged.GetTagNo());
			}
		}
	}

	public NamedReference(string baseip, ColumnSpec mask, Handle gw)
	{
		label = baseip;
		path = mask;
		element = null;
		handle = gw;
	}

	public NamedReference(string baseip, ColumnSpec mask, Element3 gw)
	{
		label = baseip;
		path = mask;
		element = gw;
		handle = null;
	}

	public static NamedReference FromObject(object obj)
	{
		// Null comes back as null and an existing `NamedReference` comes back unchanged. Only an
		// `ArgumentList` is parsed; any other type throws with its type name.
		if (obj == null || obj is NamedReference)
		{
			return (NamedReference)obj;
		}
		if (obj is ArgumentList)
		{
			return new NamedReference((ArgumentList)obj);
		}
		throw new ArgumentException(StringTable.GetString2(1267940913) + obj.GetType().Name, StringTable.GetString2(1267928119));
	}

	public string GetLabel()
	{
		return label;
	}

	public ColumnSpec GetPath()
	{
		return path;
	}

	public Element3 GetElement()
	{
		return element;
	}

	public Handle GetHandle()
	{
		return handle;
	}

	public override Node2 ToAsn1Object()
	{
		NodeCollection2 items = new NodeCollection2();
		// The label and path are omitted when null, but tag 3 is always written, holding the
		// element if one is set and the handle otherwise.
		if (label != null)
		{
			items.Add(new Descriptor(true, 1, new StringLiteral(label, true)));
		}
		if (path != null)
		{
			items.Add(new Descriptor(true, 2, path));
		}
		if (element != null)
		{
			items.Add(new Descriptor(true, 3, element));
		}
		else
		{
			items.Add(new Descriptor(true, 3, handle));
		}
		return new NodeWrapper(items);
	}
}
