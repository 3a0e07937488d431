/*
 * Models a reference made of a required sheet reference, an optional area reference and an
 * optional name reference. It can be built from its parts or from an ArgumentList of one to three
 * items, and ToAsn1Object writes back the parts that are set in that same order.
 */
using System;

internal sealed class ReferenceExpression : Expression
{
	private ByteSource sheetRef;

	private GeneralizedTimeValue areaRef;

	private NameReference3 nameRef;

	public ReferenceExpression(ByteSource sheetRef, GeneralizedTimeValue areaRef, NameReference3 nameRef)
	{
		this.sheetRef = sheetRef;
		this.areaRef = areaRef;
		this.nameRef = nameRef;
	}

	public ReferenceExpression(ArgumentList sequence)
	{
		sheetRef = ByteSource.GetInstance(sequence[0]);
		switch (sequence.GetCount())
		{
		case 1:
			break;
		// With two items, a GeneralizedTimeValue second item is the area; anything else is parsed
		// as the name reference.
		case 2:
			if (sequence[1] is GeneralizedTimeValue)
			{
				areaRef = (GeneralizedTimeValue)sequence[1];
			}
			else
			{
				nameRef = NameReference3.orz(sequence[1]);
			}
			break;
		case 3:
			areaRef = (GeneralizedTimeValue)sequence[1];
			nameRef = NameReference3.orz(sequence[2]);
			break;
		default:
			throw new ArgumentException(StringTable.GetString2(1267940276));
		}
	}

	public static ReferenceExpression Create(ExternalRef source, bool explicitTagging)
	{
		return CreateFromObject(ArgumentList.GetInstance(source, explicitTagging));
	}

	public static ReferenceExpression CreateFromObject(object value)
	{
		// Null passes through as null, and an existing instance is returned as is.
		if (value == null || value is ReferenceExpression)
		{
			return (ReferenceExpression)value;
		}
		if (value is ArgumentList)
		{
			return new ReferenceExpression((ArgumentList)value);
		}
		throw new ArgumentException(StringTable.GetString2(1267940239) + value.GetType().Name);
	}

	public ByteSource GetSheetRef()
	{
		return sheetRef;
	}

	public GeneralizedTimeValue GetAreaRef()
	{
		return areaRef;
	}

	public NameReference3 GetNameRef()
	{
		return nameRef;
	}

	public override Node2 ToAsn1Object()
	{
		NodeCollection2 items = new NodeCollection2(sheetRef);
		if (areaRef != null)
		{
			items.Add(areaRef);
		}
		if (nameRef != null)
		{
			items.Add(nameRef);
		}
		return new NodeWrapper(items);
	}
}
