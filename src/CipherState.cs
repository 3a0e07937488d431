/*
 * Writes tag-length-value records to the wrapped stream in ASN.1 style: a tag byte or multi-byte
 * tag number, a definite length, then the content. WriteObject and the typed writers send null as
 * an encoded NULL. Nodes encode themselves through this writer, and expressions are first
 * converted with ToAsn1Object.
 */
using System.IO;

internal class CipherState : OutputStreamBase
{
	public CipherState(Stream A_1) : base(A_1)
	{
	}

	/// <summary>
	/// Lengths up to 127 take one byte. Longer ones write 0x80 plus the count of length bytes, then
	/// those bytes most significant first. Example: 300 needs two bytes, giving 0x82, 0x01, 0x2C.
	/// </summary>
	private void WriteLength(int A_1)
	{
		if (A_1 > 127)
		{
			int num = 1;
			for (uint num2 = (uint)A_1 >> 8; num2 != 0U; num2 >>= 8)
			{
				num++;
			}
			this.WriteByte((byte)(num | 128));
			for (int num3 = (num - 1) * 8; num3 >= 0; num3 -= 8)
			{
				this.WriteByte((byte)(A_1 >> num3));
			}
		}
		else
		{
			this.WriteByte((byte)A_1);
		}
	}

	internal void WriteBlob(int A_1, byte[] A_2)
	{
		this.WriteByte((byte)A_1);
		this.WriteLength(A_2.Length);
		this.Write(A_2, 0, A_2.Length);
	}

	internal void WriteSegment(int A_1, byte[] A_2, int A_3, int A_4)
	{
		this.WriteByte((byte)A_1);
		this.WriteLength(A_4);
		this.Write(A_2, A_3, A_4);
	}

	/// <summary>
	/// Tag numbers below 31 are ORed into the first byte. Larger ones set its low five bits to 31
	/// and follow in base-128, with the high bit set on all but the last byte. Example: 200 follows
	/// the first byte as 0x81, 0x48.
	/// </summary>
	internal void WriteTagInt(int A_1, int A_2)
	{
		if (A_2 < 31)
		{
			this.WriteByte((byte)(A_1 | A_2));
			return;
		}
		this.WriteByte((byte)(A_1 | 31));
		if (A_2 < 128)
		{
			this.WriteByte((byte)A_2);
			return;
		}
		byte[] array = new byte[5];
		int num = array.Length - 1;
		array[num] = (byte)(A_2 & 127);
		do
		{
			A_2 >>= 7;
			num--;
			array[num] = (byte)((A_2 & 127) | 128);
		}
		while (A_2 > 127);
		this.Write(array, num, array.Length - num);
	}

	internal void WriteTaggedBlob(int A_1, int A_2, byte[] A_3)
	{
		this.WriteTagInt(A_1, A_2);
		this.WriteLength(A_3.Length);
		this.Write(A_3, 0, A_3.Length);
	}

	/// <summary>
	/// Writes tag 5 with zero length, the ASN.1 NULL encoding used for null values.
	/// </summary>
	protected void WriteNull()
	{
		this.WriteByte(5);
		this.WriteByte(0);
	}

	public virtual void WriteObject(object A_1)
	{
		if (A_1 == null)
		{
			this.WriteNull();
			return;
		}
		if (A_1 is Node2)
		{
			((Node2)A_1).EncodeTo(this);
			return;
		}
		if (A_1 is Expression)
		{
			((Expression)A_1).ToAsn1Object().EncodeTo(this);
			return;
		}
		throw new IOException("value not supported to send to stage : ");
	}

	public virtual void WriteExpression(Expression A_1)
	{
		if (A_1 == null)
		{
			this.WriteNull();
			return;
		}
		A_1.ToAsn1Object().EncodeTo(this);
	}

	public virtual void WriteValue(Node2 A_1)
	{
		if (A_1 == null)
		{
			this.WriteNull();
			return;
		}
		A_1.EncodeTo(this);
	}
}
