using System;

/// <summary>
/// A CMS AuthEnvelopedData (RFC 5083): version 0, the originator's certificates and revocation
/// lists under an implicit [0], the recipients, the authenticated-encrypted content, the
/// authenticated attributes under an implicit [1], the message authentication code (the tag of
/// the authenticated encryption) and the unauthenticated attributes under an implicit [2].
/// </summary>
internal class PackageHeader : Expression
{
	private readonly HeaderSignature originatorInfo;

	private readonly Annotation recipientInfos;

	private readonly ComponentSpec authEncryptedContentInfo;

	private readonly Annotation authAttrs;

	private readonly ByteSource mac;

	private readonly Annotation unauthAttrs;

	private PackageHeader(ArgumentList seq)
	{
		int index = 0;
		if (CountValue.GetInstance(seq[index++]).GetValue().xkv() != 0)
		{
			throw new ArgumentException("AuthEnvelopedData version number must be 0");
		}
		Expression item = seq[index++];
		if (item is ExternalRef)
		{
			originatorInfo = HeaderSignature.FromTagged((ExternalRef)item, false);
			item = seq[index++];
		}
		recipientInfos = Annotation.CastToSet(item);
		if (recipientInfos.ElementCount() == 0)
		{
			throw new ArgumentException("AuthEnvelopedData requires at least 1 RecipientInfo");
		}
		authEncryptedContentInfo = ComponentSpec.From(seq[index++]);
		item = seq[index++];
		if (item is ExternalRef)
		{
			authAttrs = Annotation.CreateSet((ExternalRef)item, false);
			item = seq[index++];
		}
		mac = ByteSource.GetInstance(item);
		if (index < seq.GetCount())
		{
			unauthAttrs = Annotation.CreateSet((ExternalRef)seq[index], false);
		}
	}

	public static PackageHeader skk(object obj)
	{
		if (obj == null || obj is PackageHeader)
		{
			return (PackageHeader)obj;
		}
		return new PackageHeader(ArgumentList.GetInstance(obj));
	}

	/// <summary>
	/// The originator information, or null.
	/// </summary>
	public HeaderSignature ajmb()
	{
		return originatorInfo;
	}

	/// <summary>
	/// The RecipientInfos.
	/// </summary>
	public Annotation ajmc()
	{
		return recipientInfos;
	}

	/// <summary>
	/// The authenticated-encrypted content.
	/// </summary>
	public ComponentSpec ajmd()
	{
		return authEncryptedContentInfo;
	}

	/// <summary>
	/// The message authentication code.
	/// </summary>
	public ByteSource ajme()
	{
		return mac;
	}

	/// <summary>
	/// The authenticated attributes, or null.
	/// </summary>
	public Annotation skl()
	{
		return authAttrs;
	}

	/// <summary>
	/// The unauthenticated attributes, or null.
	/// </summary>
	public Annotation skm()
	{
		return unauthAttrs;
	}

	public override Node2 ToAsn1Object()
	{
		NodeCollection2 items = new NodeCollection2(new CountValue(0));
		if (originatorInfo != null)
		{
			items.Add(new Descriptor(false, 0, originatorInfo));
		}
		items.Add(recipientInfos, authEncryptedContentInfo);
		if (authAttrs != null)
		{
			items.Add(new Descriptor(false, 1, authAttrs));
		}
		items.Add(mac);
		if (unauthAttrs != null)
		{
			items.Add(new Descriptor(false, 2, unauthAttrs));
		}
		return new SyntaxGroup(items);
	}
}
