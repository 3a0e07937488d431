using System.Collections;

/// <summary>
/// A store of certificates (wr) or of revocation lists (bid) for a CMS generator to add to the
/// message.
/// </summary>
internal sealed class tz
{
	private readonly IList items;

	public tz(ICollection items)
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
