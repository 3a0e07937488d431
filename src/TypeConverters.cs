/*
 * Static helpers that decode a certificate's or CRL's encoded bytes and return one name field from
 * the result, wrapping any failure with the original exception kept as inner.
 */
using System;

internal sealed class TypeConverters
{
	public TypeConverters()
	{
	}

	public static NameReference2 ToBstFromHandle(X509Certificate handle)
	{
		try
		{
			TbsCertificate reader = TbsCertificate.wtv(Node2.FromBytes(handle.__nb8307d91194a38fb54331a00()));
			return reader.aklh();
		}
		catch (Exception inner)
		{
			throw new CertificateEncodingException(StringTable.GetString2(1267771498), inner);
		}
	}

	/// <summary>
	/// Same as ToBstFromHandle but reads the other name field, akln, with its own message.
	/// </summary>
	public static NameReference2 ToBstFromLookup(X509Certificate handle)
	{
		try
		{
			TbsCertificate reader = TbsCertificate.wtv(Node2.FromBytes(handle.__nb8307d91194a38fb54331a00()));
			return reader.akln();
		}
		catch (Exception inner)
		{
			throw new CertificateEncodingException(StringTable.GetString2(1267771467), inner);
		}
	}

	/// <summary>
	/// CRL failures become CrlException instead of CertificateEncodingException.
	/// </summary>
	public static NameReference2 ToBstFromBid(X509Crl item)
	{
		try
		{
			Relation reader = Relation.FromObject(Node2.FromBytes(item.__n5bf5d1aafe1891513ab0cb35()));
			return reader.GetHeader();
		}
		catch (Exception inner)
		{
			throw new CrlException(StringTable.GetString2(1267771498), inner);
		}
	}
}
