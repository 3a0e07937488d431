/// <summary>
/// Decrypts a password-protected record stream in place. Start checks the password against the
/// stream's header; Advance and Write then keep the key stream in step with the stream position.
/// </summary>
internal abstract class Stream2
{
	/// <summary>
	/// Returns 1 when the password opens the stream, or a negative error code.
	/// </summary>
	public abstract int Start(byte[] header, string password);

	/// <summary>
	/// Moves past count bytes that are not encrypted.
	/// </summary>
	public abstract void Advance(int count);

	/// <summary>
	/// Decrypts the first count bytes of data in place.
	/// </summary>
	public abstract void Write(byte[] data, int count);
}
