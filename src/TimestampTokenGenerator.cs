/*
 * Builds signed timestamp tokens. The constructor fixes the hash algorithm object, certificate,
 * digest algorithm name, default policy and attributes, and adds a signing-certificate attribute.
 * Setters supply optional certificate chains, three accuracy lengths, a flag and extensions.
 * RequestTimestamp reads all these fields at call time, turns the request into a TstInfo and signs
 * it with CmsSignedDataGenerator. Setter changes therefore affect only later requests.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class TimestampTokenGenerator
{
    private string policy;

    private HashAlgorithm hashAlgorithm;

    private X509Certificate certificate;

    private string digestAlgorithm;

    private EntryLookup signedAttributes;

    private EntryLookup unsignedAttributes;

    private X509CollectionStore primaryChain;

    private X509CollectionStore secondaryChain;

    /// <summary>
    /// -1 marks these lengths as unset; any value of 0 or less leaves that part out of the accuracy
    /// value.
    /// </summary>
    private int hashLength = -1;

    private int nonceLength = -1;

    private int policyLength = -1;

    private bool requestCertificate;

    private Element3 extensions;

    public TimestampTokenGenerator(HashAlgorithm hashAlgorithm, X509Certificate certificate, string digestAlgorithm, string policy)
        : this(hashAlgorithm, certificate, digestAlgorithm, policy, (EntryLookup)null, (EntryLookup)null)
    {
    }

    public TimestampTokenGenerator(HashAlgorithm hashAlgorithm, X509Certificate certificate, string digestAlgorithm, string policy, EntryLookup signedAttributes, EntryLookup unsignedAttributes)
    {
        this.hashAlgorithm = hashAlgorithm;
        this.certificate = certificate;
        this.digestAlgorithm = digestAlgorithm;
        this.policy = policy;
        this.unsignedAttributes = unsignedAttributes;
        TspUtil.mzp((object)certificate);
        System.Collections.IDictionary dictionary;
        // Starts from the caller's signed attributes as a dictionary, or from an empty one from
        // Platform.alzg() when none are given.
        if (signedAttributes != null)
        {
            dictionary = signedAttributes.AsDictionary();
        }
        else
        {
            dictionary = Platform.alzg();
        }
        try
        {
            // The certificate's encoding is digested with the algorithm named by a StringTable
            // entry and stored as a SigningCertificate attribute under attribute.aamv(). This
            // replaces any caller attribute under the same key.
            byte[] encoded = DigestUtilities.prl(StringTable.GetString2(1267750762), certificate.__nb350063410ec169665f944ff());
            EssCertId digest = new EssCertId(encoded);
            X509Attribute attribute = new X509Attribute(AlgorithmIds.LookupKey078, (Annotation)new SetWrapper((Expression)new SigningCertificate(digest)));
            dictionary[attribute.aamv()] = attribute;
        }
        catch (CertificateEncodingException ex)
        {
            throw new TspException(StringTable.GetString2(1267770285), (System.Exception)ex);
        }
        catch (UnknownAlgorithmException ex2)
        {
            throw new TspException(StringTable.GetString2(1267770245), (System.Exception)ex2);
        }
        this.signedAttributes = new EntryLookup(dictionary);
    }

    public void SetPrimaryChain(X509CollectionStore chain)
    {
        primaryChain = chain;
    }

    public void SetSecondaryChain(X509CollectionStore chain)
    {
        secondaryChain = chain;
    }

    public void SetHashLength(int length)
    {
        hashLength = length;
    }

    public void SetNonceLength(int length)
    {
        nonceLength = length;
    }

    public void SetPolicyLength(int length)
    {
        policyLength = length;
    }

    public void SetRequestCertificate(bool value)
    {
        requestCertificate = value;
    }

    public void SetExtensions(Element3 value)
    {
        extensions = value;
    }

    public TimeStampToken RequestTimestamp(TimeStampRequest request, BigNumber serialNumber, System.DateTime time)
    {
        Expression2 algorithmId = new Expression2(request.ahfk());
        AlgorithmParameters algorithm = new AlgorithmParameters(algorithmId, (Expression)DescriptorDefaults.Empty2);
        SignedBlob imprint = new SignedBlob(algorithm, request.ahfl());
        TimeStampAccuracy lengths = null;
        // The accuracy value is built only if at least one length is positive, and each
        // non-positive length becomes a null part. For example, hashLength 1 with the others at -1
        // gives TimeStampAccuracy(1, null, null).
        if (hashLength > 0 || nonceLength > 0 || policyLength > 0)
        {
            CountValue hashValue = null;
            if (hashLength > 0)
            {
                hashValue = new CountValue(hashLength);
            }
            CountValue nonceValue = null;
            if (nonceLength > 0)
            {
                nonceValue = new CountValue(nonceLength);
            }
            CountValue policyValue = null;
            if (policyLength > 0)
            {
                policyValue = new CountValue(policyLength);
            }
            lengths = new TimeStampAccuracy(hashValue, nonceValue, policyValue);
        }
        BooleanValue flag = null;
        // The flag is set only when true; false leaves it null rather than an explicit false.
        if (requestCertificate)
        {
            flag = BooleanValue.abhn(requestCertificate);
        }
        CountValue nonce = null;
        if (request.ahfm() != null)
        {
            nonce = new CountValue(request.ahfm());
        }
        // A policy carried by the request overrides the one given to the constructor.
        Expression2 policyId = new Expression2(policy);
        if (request.feq() != null)
        {
            policyId = new Expression2(request.feq());
        }
        TstInfo info = new TstInfo(policyId, imprint, new CountValue(serialNumber), new GeneralizedTimeValue(time), lengths, flag, nonce, extensions, request.ahfo());
        try
        {
            CmsSignedDataGenerator builder = new CmsSignedDataGenerator();
            byte[] content = info.ttx();
            CmsSignedData token;
            // primaryChain is added only when request.ahfn() is true, while secondaryChain is
            // always passed, even if its setter was never called.
            if (request.ahfn())
            {
                builder.wvg(primaryChain);
            }
            builder.wvh(secondaryChain);
            builder.tqh(hashAlgorithm, certificate, digestAlgorithm, signedAttributes, unsignedAttributes);
            // The encoded TstInfo bytes are signed together with AlgorithmIds.LookupKey064's
            // identifier.
            token = builder.tqh(AlgorithmIds.LookupKey064.GetId(), (IStreamHolder)new CmsByteArrayContent(content), true);
            return new TimeStampToken(token);
        }
        catch (CmsException ex)
        {
            throw new TspException(StringTable.GetString2(1267770204), ex);
        }
        catch (System.IO.IOException ex2)
        {
            throw new TspException(StringTable.GetString2(1267770164), ex2);
        }
        catch (CertStoreException ex3)
        {
            throw new TspException(StringTable.GetString2(1267770134), ex3);
        }
    }
}
