/// <summary>
/// Builds a new FixedNode from the length given at construction on each call.
/// </summary>
internal sealed class FixedValueProvider : Expression
{
	private readonly int length;
	public FixedValueProvider(int len)
	{
		this.length = len;
	}
	public override Node2 ToAsn1Object()
	{
		Node2 ba = new FixedNode(length);
		return ba;
	}
}
