using System;

/// <summary>
/// The elliptic-curve Diffie-Hellman agreement (SEC 1, 3.3.1): the shared value is the x
/// coordinate of d·Q, d one's own private scalar and Q the other party's public point.
/// </summary>
internal sealed class HmacSigner : Component
{
	private Position key;

	public void Attach(Element element)
	{
		if (element is ElementWrapper2)
		{
			element = ((ElementWrapper2)element).GetInner();
		}
		key = (Position)element;
	}

	public BigNumber Evaluate(Element element)
	{
		Offset publicKey = (Offset)element;
		LayoutResult p = publicKey.vwv().ApplyTo(key.nnu());
		if (p.IsEmpty())
		{
			throw new InvalidOperationException("Infinity is not a valid agreement value for ECDH");
		}
		return p.GetFirstKey().__ndca2b2123f1f54afe0c7bf99();
	}
}
