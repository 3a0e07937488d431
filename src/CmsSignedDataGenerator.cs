using System;
using System.Collections;
using System.IO;

/// <summary>
/// Builds CMS SignedData (RFC 5652, 5): for each signer the content's digest, the signed
/// attributes (the content type, signing time and message digest joined to the caller's), their
/// signature by the signer's RSA key (PKCS #1 v1.5) and the unsigned attributes; with the
/// certificates and revocation lists added, all in a ContentInfo.
/// </summary>
internal sealed class CmsSignedDataGenerator
{
	private readonly NodeCollection2 certificates = new NodeCollection2();

	private readonly NodeCollection2 crls = new NodeCollection2();

	private readonly IList signers = Platform.CreateArrayList();

	/// <summary>
	/// Adds the certificates (X509Certificate) of the store; null adds none.
	/// </summary>
	public void wvg(X509CollectionStore store)
	{
		if (store == null)
		{
			return;
		}
		foreach (object item in store.GetMatches())
		{
			if (!(item is X509Certificate))
			{
				throw new CertStoreException("certificate store holds a " + item.GetType().Name);
			}
			certificates.Add(Node2.FromBytes(((X509Certificate)item).__nb350063410ec169665f944ff()));
		}
	}

	/// <summary>
	/// Adds the revocation lists (X509Crl) of the store; null adds none.
	/// </summary>
	public void wvh(X509CollectionStore store)
	{
		if (store == null)
		{
			return;
		}
		foreach (object item in store.GetMatches())
		{
			if (!(item is X509Crl))
			{
				throw new CertStoreException("CRL store holds a " + item.GetType().Name);
			}
			crls.Add(Node2.FromBytes(((X509Crl)item).GetEncoded()));
		}
	}

	/// <summary>
	/// Adds a signer: its private RSA key, its certificate, the digest algorithm (an object
	/// identifier) and the attributes to sign and to leave unsigned (each may be null).
	/// </summary>
	public void tqh(HashAlgorithm key, X509Certificate certificate, string digestOid, EntryLookup signedAttributes, EntryLookup unsignedAttributes)
	{
		if (!(key is RsaKey) || !key.IsPrivate())
		{
			throw new ArgumentException("a signer needs a private RSA key");
		}
		signers.Add(new SignerEntry(key, certificate, digestOid, signedAttributes, unsignedAttributes));
	}

	/// <summary>
	/// The SignedData of content, whose type is contentType (an object identifier); the content goes
	/// inside where encapsulate is set.
	/// </summary>
	public CmsSignedData tqh(string contentType, IStreamHolder content, bool encapsulate)
	{
		MemoryStream buffer = new MemoryStream();
		content.SetStream(buffer);
		byte[] data = buffer.ToArray();
		Expression2 type = new Expression2(contentType);
		NodeCollection2 digestAlgorithms = new NodeCollection2();
		NodeCollection2 signerInfos = new NodeCollection2();
		foreach (SignerEntry signer in signers)
		{
			digestAlgorithms.Add(signer.digestAlgorithm);
			signerInfos.Add(signer.Sign(type, data));
		}
		// Version 1 for data content, 3 for any other type (RFC 5652, 5.1).
		NodeCollection2 items = new NodeCollection2(new CountValue(type.Equals(AlgorithmIds.LookupKey034) ? 1 : 3), new SetWrapper(digestAlgorithms));
		items.Add(encapsulate ? new NodeWrapper(type, new Descriptor(0, new CellRefHandle(data))) : new NodeWrapper(type));
		if (certificates.GetCount() > 0)
		{
			items.Add(new Descriptor(false, 0, new SetWrapper(certificates)));
		}
		if (crls.GetCount() > 0)
		{
			items.Add(new Descriptor(false, 1, new SetWrapper(crls)));
		}
		items.Add(new SetWrapper(signerInfos));
		return new CmsSignedData(new DataSource(AlgorithmIds.LookupKey035, new NodeWrapper(items)));
	}

	private sealed class SignerEntry
	{
		private readonly HashAlgorithm key;

		private readonly X509Certificate certificate;

		private readonly string digestOid;

		internal readonly AlgorithmParameters digestAlgorithm;

		private readonly EntryLookup signedAttributes;

		private readonly EntryLookup unsignedAttributes;

		internal SignerEntry(HashAlgorithm key, X509Certificate certificate, string digestOid, EntryLookup signedAttributes, EntryLookup unsignedAttributes)
		{
			this.key = key;
			this.certificate = certificate;
			this.digestOid = digestOid;
			digestAlgorithm = new AlgorithmParameters(new Expression2(digestOid), DescriptorDefaults.Empty2);
			this.signedAttributes = signedAttributes;
			this.unsignedAttributes = unsignedAttributes;
		}

		/// <summary>
		/// The SignerInfo over data: version 1, the certificate's issuer and serial number, the
		/// digest algorithm, the signed attributes under an implicit [0], rsaEncryption, the
		/// signature and the unsigned attributes under an implicit [1].
		/// </summary>
		internal Expression Sign(Expression2 contentType, byte[] data)
		{
			IDictionary attributes = signedAttributes == null ? Platform.alzg() : signedAttributes.AsDictionary();
			AddMissing(attributes, AlgorithmIds.LookupKey042, contentType);
			AddMissing(attributes, AlgorithmIds.LookupKey044, new AttributeSet(DateTime.UtcNow));
			AddMissing(attributes, AlgorithmIds.LookupKey043, new CellRefHandle(DigestUtilities.prl(digestOid, data)));
			SetWrapper signed = new SetWrapper(new EntryLookup(attributes).AllValues());
			byte[] digestInfo = new SignedBlob(digestAlgorithm, DigestUtilities.prl(digestOid, signed.GetEncoded())).GetEncoded();
			Pkcs1Encoding cipher = new Pkcs1Encoding(new RsaEngine());
			cipher.Initialize(true, key);
			byte[] signature = cipher.ReadBytes(digestInfo, 0, digestInfo.Length);
			TbsCertificate tbs = certificate.GetTbsCertificate();
			NodeCollection2 items = new NodeCollection2(new CountValue(1), new NodeWrapper(tbs.aklh(), tbs.GetSerialNumber()), digestAlgorithm, new Descriptor(false, 0, signed), new AlgorithmParameters(AlgorithmIds.LookupKey001, DescriptorDefaults.Empty2), new CellRefHandle(signature));
			if (unsignedAttributes != null)
			{
				items.Add(new Descriptor(false, 1, new SetWrapper(unsignedAttributes.AllValues())));
			}
			return new NodeWrapper(items);
		}

		private static void AddMissing(IDictionary attributes, Expression2 type, Expression value)
		{
			if (!attributes.Contains(type))
			{
				attributes[type] = new X509Attribute(type, new SetWrapper(value));
			}
		}
	}
}
