/// <summary>
/// Makes Diffie-Hellman domain parameters: a safe prime p = 2q + 1 of the size asked, and a
/// generator of the subgroup of order q.
/// </summary>
internal sealed class SegmentBuilder
{
	private int size;

	private int certainty;

	private EncryptionContext context;

	public SegmentBuilder()
	{
	}

	public void Initialize(int A_0, int A_1, EncryptionContext A_2)
	{
		size = A_0;
		certainty = A_1;
		context = A_2;
	}

	public ConfigSource Build()
	{
		BigNumber[] array = DhParametersHelper.adsa(size, certainty, context);
		BigNumber first = array[0];
		BigNumber second = array[1];
		BigNumber third = DhParametersHelper.adsa(first, second, context);
		return new ConfigSource(first, third, second, BigNumber.Two, null);
	}
}
