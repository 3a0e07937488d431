using System.Collections;

/// <summary>
/// A read-only view of a collection: it enumerates the items and gives no way to change them.
/// </summary>
internal sealed class EnumerableWrapper : IEnumerable
{
	private readonly IEnumerable inner;

	public EnumerableWrapper(IEnumerable inner)
	{
		if (inner == null)
		{
			throw new System.ArgumentNullException("inner");
		}
		this.inner = inner;
	}

	public IEnumerator GetEnumerator()
	{
		return inner.GetEnumerator();
	}
}
