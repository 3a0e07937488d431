/// <summary>
/// A mutable holder of three public ints, all zero when built without arguments.
/// </summary>
internal sealed class Triple
{
	public Triple(int first, int second, int third)
	{
		this.First = first;
		this.Second = second;
		this.Third = third;
	}

	public Triple()
	{
		this.First = 0;
		this.Second = 0;
		this.Third = 0;
	}

	public int First;

	public int Second;

	public int Third;
}
