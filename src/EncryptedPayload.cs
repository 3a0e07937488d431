using System;

/// <summary>
/// A CMS RecipientInfo: one way of giving a recipient the content key. Key transport is an
/// untagged sequence; key agreement [1], key encryption key [2], password [3] and other [4] are
/// tagged. Each form starts with its version, except "other", whose version is 0.
/// </summary>
internal class EncryptedPayload : Expression, IDescribable
{
	private readonly Expression info;

	public EncryptedPayload(Expression info)
	{
		this.info = info;
	}

	/// <summary>
	/// The key encryption key form, under an implicit [2].
	/// </summary>
	public EncryptedPayload(CryptoResultBuilder info)
	{
		this.info = new Descriptor(false, 2, info);
	}

	public static EncryptedPayload From(object obj)
	{
		if (obj == null || obj is EncryptedPayload)
		{
			return (EncryptedPayload)obj;
		}
		if (obj is ArgumentList || obj is ExternalRef)
		{
			return new EncryptedPayload((Expression)obj);
		}
		throw new ArgumentException("unknown object in factory: " + obj.GetType().Name);
	}

	/// <summary>
	/// The version of the form that this recipient uses.
	/// </summary>
	public CountValue GetKind()
	{
		Node2 value = info.ToAsn1Object();
		if (value is ExternalRef)
		{
			ExternalRef tagged = (ExternalRef)value;
			if (tagged.GetTagNo() < 1 || tagged.GetTagNo() > 4)
			{
				throw new InvalidOperationException("unknown tag");
			}
			if (tagged.GetTagNo() == 4)
			{
				return new CountValue(0);
			}
			return CountValue.GetInstance(ArgumentList.GetInstance(tagged, false)[0]);
		}
		return CountValue.GetInstance(ArgumentList.GetInstance(value)[0]);
	}

	public override Node2 ToAsn1Object()
	{
		return info.ToAsn1Object();
	}
}
