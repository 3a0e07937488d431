using System;

/// <summary>
/// The Diffie-Hellman agreement (PKCS #3): the shared value is y^x mod p, y the other party's
/// public value and x one's own private exponent.
/// </summary>
internal sealed class RsaSigner : Component
{
	private AsymmetricKey key;

	public void Attach(Element element)
	{
		if (element is ElementWrapper2)
		{
			element = ((ElementWrapper2)element).GetInner();
		}
		if (!(element is AsymmetricKey))
		{
			throw new ArgumentException("DHEngine expects DHPrivateKeyParameters");
		}
		key = (AsymmetricKey)element;
	}

	/// <summary>
	/// Both keys must use the same domain parameters.
	/// </summary>
	public BigNumber Evaluate(Element element)
	{
		DhPublicKey publicKey = (DhPublicKey)element;
		if (!publicKey.GetOptions().Equals(key.GetOptions()))
		{
			throw new ArgumentException("Diffie-Hellman public key has wrong parameters.");
		}
		return publicKey.GetY().ModPow(key.GetX(), key.GetOptions().GetPrime());
	}
}
