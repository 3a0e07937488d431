/*
 * Base for objects that encode themselves: GetEncoded passes the object to a DigestWriter over a
 * fresh memory stream and returns the collected bytes.
 */
using System.IO;

internal abstract class Encodable
{
	public abstract void WriteTo(DigestWriter p0);
	protected Encodable()
	{
	}
	public virtual byte[] GetEncoded()
	{
		MemoryStream stream = new MemoryStream();
		DigestWriter writer = new DigestWriter(stream);
		writer.WriteObject(this);
		byte[] encoded = stream.ToArray();
		return encoded;
	}
}
