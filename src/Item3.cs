/// <summary>
/// One certificate's status as an OCSP response tells it.
/// </summary>
internal sealed class Item3
{
	private readonly Converter response;

	public Item3(Converter response)
	{
		this.response = response;
	}
}
