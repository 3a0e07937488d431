/*
 * Parses a package header from a byte array, stream or DataSource and keeps what is needed to
 * decrypt its content later. The constructor reads the header once, stores the algorithm
 * parameters, mac bytes and both annotations, and hands a LoaderContext to CipherRegistry.kpx to
 * produce Document. When LoaderContext.CreateSource runs, it reads those stored fields through its
 * owner and parses the header from Source again to reach the encrypted content.
 */
using System.IO;

internal sealed class DocumentLoader
{
    public DocumentLoader(byte[] data) : this(DataAdapter.tvm(data))
    {
    }
    public DocumentLoader(Stream stream) : this(DataAdapter.tvm(stream))
    {
    }
    public DocumentLoader(DataSource source)
    {
        this.Source = source;
        // The other two constructors arrive here after DataAdapter.tvm wraps their input.
        PackageHeader header = PackageHeader.skk(source.akxf());
        this.signature = header.ajmb();
        Annotation annotation = header.ajmc();
        ComponentSpec componentSpec = header.ajmd();
        this.parameters = componentSpec.aiau();
        DocumentSourceBase context = new DocumentLoader.LoaderContext(this);
        this.Document = CipherRegistry.kpx(annotation, context);
        this.contentAnnotation = header.skl();
        // These octets become the authentication tag in CreateSource, so their count must equal
        // the tag length given by the parameters.
        this.signatureBytes = header.ajme().GetOctets();
        this.trailerAnnotation = header.skm();
    }
    internal ResultDocument Document;
    internal DataSource Source;
    private HeaderSignature signature;
    private AlgorithmParameters parameters;
    private Annotation contentAnnotation;
    private byte[] signatureBytes;
    private Annotation trailerAnnotation;
    private sealed class LoaderContext : DocumentSourceBase
    {
        internal LoaderContext(DocumentLoader owner)
        {
            this.owner = owner;
        }
        private readonly DocumentLoader owner;

        /// <summary>
        /// The content decrypted with the content-encryption key by AES-GCM or AES-CCM (RFC 5084), as
        /// the content-encryption algorithm names: its parameters give the nonce and the tag length
        /// (12 when left out), the message's mac is the tag and the DER encoding of the authenticated
        /// attributes (as a SET) the additional data.
        /// </summary>
        public IStreamSource CreateSource(KeyMaterial key)
        {
            ArgumentList gcmParameters = ArgumentList.GetInstance(owner.parameters.kkj());
            byte[] nonce = ByteSource.GetInstance(gcmParameters[0]).GetOctets();
            // With only a nonce present, the tag length falls back to 12; a second element
            // overrides it. It is checked against a byte count, so it is in bytes.
            int tagLength = gcmParameters.GetCount() > 1 ? CountValue.GetInstance(gcmParameters[1]).GetValue().xkv() : 12;
            if (tagLength != owner.signatureBytes.Length)
            {
                throw new CmsException("mac length does not match the algorithm parameters");
            }
            byte[] content = PackageHeader.skk(owner.Source.akxf()).ajmd().GetEncryptedContent().GetOctets();
            // The ciphers take the ciphertext with the tag appended: a 100-byte content and a
            // 16-byte tag give a 116-byte input with the tag at offset 100.
            byte[] input = new byte[content.Length + tagLength];
            content.CopyTo(input, 0);
            owner.signatureBytes.CopyTo(input, content.Length);
            // Without a content annotation, the additional data is an empty array.
            byte[] aad = owner.contentAnnotation == null ? new byte[0] : owner.contentAnnotation.GetEncoded();
            Expression2 algorithm = owner.parameters.__n5cc03a4a7e5cb668b35e20a2();
            byte[] plain;
            // Three identifiers select GCM and three others select CCM; any other identifier is
            // rejected with its id in the message.
            if (algorithm.Equals(AesOids.SubOid5Child6) || algorithm.Equals(AesOids.SubOid5Child13) || algorithm.Equals(AesOids.SubOid5Child20))
            {
                plain = new GcmCipher(new RawEngine()).Decrypt(key.rss(), nonce, aad, input, tagLength);
            }
            else if (algorithm.Equals(AesOids.SubOid5Child7) || algorithm.Equals(AesOids.SubOid5Child14) || algorithm.Equals(AesOids.SubOid5Child21))
            {
                plain = new CcmCipher(new RawEngine()).Decrypt(key.rss(), nonce, aad, input, tagLength);
            }
            else
            {
                throw new CmsException("authenticated encryption algorithm " + algorithm.GetId() + " not supported");
            }
            // The plaintext is exposed through a MemoryStream created non-writable.
            return new SingleUseStreamHolder(new MemoryStream(plain, false));
        }
    }
}
