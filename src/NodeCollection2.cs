using System.Collections;

/// <summary>
/// A growing list of values from which sequences and sets are built.
/// </summary>
internal class NodeCollection2 : IEnumerable
{
	private readonly IList items = Platform.CreateArrayList();

	public NodeCollection2(params Expression[] values)
	{
		Add(values);
	}

	public void Add(params Expression[] values)
	{
		foreach (Expression value in values)
		{
			items.Add(value);
		}
	}

	public Expression this[int index]
	{
		get { return (Expression)items[index]; }
	}

	public int GetCount()
	{
		return items.Count;
	}

	public IEnumerator GetEnumerator()
	{
		return items.GetEnumerator();
	}
}
