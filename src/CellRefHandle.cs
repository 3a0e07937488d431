/// <summary>
/// A DER OCTET STRING (tag 4).
/// </summary>
internal class CellRefHandle : ByteSource
{
	public CellRefHandle(byte[] data) : base(data)
	{
	}

	public CellRefHandle(Expression source) : base(source)
	{
	}

	internal override void EncodeTo(CipherState state)
	{
		state.WriteBlob(4, this.aexw);
	}

	/// <summary>
	/// Encodes length bytes of buffer, starting at offset, under the OCTET STRING tag 4, without
	/// first wrapping them in a handle.
	/// </summary>
	internal static void ProcessBytes(CipherState state, byte[] buffer, int offset, int length)
	{
		state.WriteSegment(4, buffer, offset, length);
	}
}
