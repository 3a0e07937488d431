/// <summary>
/// A key agreement: Attach takes one's own private key, Evaluate the other party's public key
/// and gives the shared value.
/// </summary>
internal interface Component
{
	void Attach(Element element);

	BigNumber Evaluate(Element element);
}
