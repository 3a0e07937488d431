/// <summary>
/// Contract with Open (a flag and an Element), single-byte and range puts, and PutAll.
/// </summary>
internal interface IByteSink2
{
	void Open(bool p0, Element p1);

	void Put(byte p0);

	void PutBytes(byte[] p0, int p1, int p2);

	bool PutAll(byte[] p0);
}
