using System.Collections;

/// <summary>
/// A store of certificates (X509Certificate) or of revocation lists (X509Crl) for a CMS generator to add to the
/// message.
/// </summary>
internal sealed class X509CollectionStore
{
	private readonly IList items;

	public X509CollectionStore(ICollection items)
	{
		this.items = Platform.CreateArrayList(items);
	}

	/// <summary>
	/// Everything in the store.
	/// </summary>
	public ICollection GetMatches()
	{
		return Platform.CreateArrayList(items);
	}
}
