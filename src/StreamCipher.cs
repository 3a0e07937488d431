/// <summary>
/// Transform and TransformBack take the same arguments and each return bytes.
/// </summary>
internal interface StreamCipher
{
	string GetText();

	void Begin(bool p0, Element p1);

	byte[] Transform(byte[] p0, int p1, int p2);

	byte[] TransformBack(byte[] p0, int p1, int p2);
}
