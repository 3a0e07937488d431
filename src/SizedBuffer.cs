/// <summary>
/// A BoundedBuffer whose parameterless constructor always passes 65536 to the base.
/// </summary>
internal sealed class SizedBuffer : BoundedBuffer
{
	#region Constructors

	public SizedBuffer() : base(65536)
	{
	}
	#endregion
}
