/*
 * Holds a message's data with one of two addressing forms: a certificate, or a name reference
 * paired with a HashAlgorithm. Each constructor rejects null required arguments and fills one
 * form, leaving the other form's fields null. SetData stores a private copy of the bytes plus a
 * PairNode built from them. ToString prints whichever form is set, followed by that node.
 */
using System;
using System.Text;

internal sealed class Envelope
{
	public Envelope(X509Certificate A_1, byte[] A_2)
	{
		if (A_1 == null)
		{
			throw new ArgumentNullException("endpoint");
		}
		this.reference = A_1;
		this.source = null;
		this.sourceName = null;
		this.sourceKey = null;
		this.SetData(A_2);
	}

	public Envelope(NameReference2 A_1, HashAlgorithm A_2, byte[] A_3)
	{
		if (A_1 == null)
		{
			throw new ArgumentNullException("address");
		}
		if (A_2 == null)
		{
			throw new ArgumentNullException("transport");
		}
		this.reference = null;
		this.sourceKey = A_1;
		this.sourceName = A_1.ToString();
		this.source = A_2;
		this.SetData(A_3);
	}

	/// <summary>
	/// This form also rejects an empty name. It builds the NameReference2 from the string and keeps
	/// the string itself as the source name.
	/// </summary>
	public Envelope(string A_1, HashAlgorithm A_2, byte[] A_3)
	{
		if (A_1 == null)
		{
			throw new ArgumentNullException("address");
		}
		if (A_2 == null)
		{
			throw new ArgumentNullException("transport");
		}
		if (A_1.Length == 0)
		{
			throw new ArgumentException("address must not be empty");
		}
		this.sourceKey = new NameReference2(A_1);
		this.source = A_2;
		this.sourceName = A_1;
		this.reference = null;
		this.SetData(A_3);
	}

	public X509Certificate GetReference()
	{
		return this.reference;
	}

	public NameReference2 GetSourceKey()
	{
		return this.sourceKey;
	}

	public string GetSourceName()
	{
		return this.sourceName;
	}

	public HashAlgorithm GetSource()
	{
		return this.source;
	}

	/// <summary>
	/// Null data clears both the copy and the encoded node. Otherwise the clone keeps the stored
	/// bytes apart from later changes to the caller's array.
	/// </summary>
	private void SetData(byte[] A_1)
	{
		if (A_1 == null)
		{
			this.data = null;
			this.encoded = null;
			return;
		}
		this.data = (byte[])A_1.Clone();
		this.encoded = PairNode.Wrap(Node2.FromBytes(A_1));
	}

	public byte[] GetRawBytes()
	{
		return ArrayCopier.ajjz(this.data);
	}

	public override string ToString()
	{
		string newLine = Platform.NewLine;
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append('[');
		stringBuilder.Append(newLine);
		// A non-null source marks the name form, so the certificate line is printed only for
		// envelopes built from a certificate.
		if (this.source != null)
		{
			stringBuilder.Append("  DestinationAddress: ").Append(this.source).Append(newLine);
			stringBuilder.Append("  AddressType: ").Append(this.sourceName).Append(newLine);
		}
		else
		{
			stringBuilder.Append("  Endpoint: ").Append(this.GetReference()).Append(newLine);
		}
		if (this.encoded != null)
		{
			stringBuilder.Append("  Tag: ").Append(this.encoded).Append(newLine);
		}
		return stringBuilder.ToString();
	}

	private readonly HashAlgorithm source;

	private readonly string sourceName;

	private readonly NameReference2 sourceKey;

	private readonly X509Certificate reference;

	private byte[] data;

	private PairNode encoded;
}
