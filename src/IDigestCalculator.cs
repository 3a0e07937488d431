/// <summary>
/// A block cipher: Begin takes the direction and the key, Compute turns one block of input into
/// one block of output and returns the block size.
/// </summary>
internal interface IDigestCalculator
{
	string GetName();

	int GetBlockSize();

	void Begin(bool p0, Element p1);

	int Compute(byte[] p0, int p1, byte[] p2, int p3);
}
