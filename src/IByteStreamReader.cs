/// <summary>
/// An asymmetric block cipher (RSA, ElGamal): ReadBytes turns one input block (at most GetSize
/// bytes) into one output block (at most GetPosition bytes).
/// </summary>
internal interface IByteStreamReader
{
	string GetName();

	int GetSize();

	void Initialize(bool p0, Element p1);

	int GetPosition();

	byte[] ReadBytes(byte[] p0, int p1, int p2);
}
