/*
 * Wraps a three-way choice value that identifies an issuing certificate and tests candidate
 * certificates against it. The constructor chooses the form: a name list paired with a number, a
 * name list alone, or a descriptor holding a kind, a name used to pick a digest, and a stored
 * hash. Getters read back whichever form is present and return null, or -1 for the kind, when it
 * is absent. Matches checks the present form against an X509Certificate, and Equals, GetHashCode
 * and Clone all go through the wrapped Handle.
 */
using System;

internal sealed class CertificateHolder : ICopyable, System.ICloneable
{
    /// <summary>
    /// The only state. Every public getter, Matches, Equals and GetHashCode read it, and being
    /// readonly, the chosen form never changes after construction.
    /// </summary>
    internal readonly ChoiceNode2 Handle;    

    /// <summary>
    /// Rebuilds from an encoded sequence. Clone uses this to copy a holder through its encoded
    /// form.
    /// </summary>
    internal CertificateHolder(ArgumentList crlEntry)
    {
        this.Handle = ChoiceNode2.Wrap(crlEntry);
    }

    public CertificateHolder(NameReference2 issuerName, BigNumber date)
    {
        // Builds the primary form: a one-name list from CreateLiteral paired with the given
        // number, read back by GetCertificates and GetPublicKey.
        this.Handle = new ChoiceNode2(new Handle(this.CreateLiteral(issuerName), new CountValue(date)));
    }

    public CertificateHolder(X509Certificate issuer)
    {
        NameReference2 issuerName;
        // Any failure converting the issuer is rethrown as CertificateParsingException, keeping only the message.
        try
        {
            issuerName = TypeConverters.ToBstFromHandle(issuer);
        }
        catch (Exception inner)
        {
            throw new CertificateParsingException(inner.Message);
        }
        // The number is read through the same issuer call that Matches uses for its number
        // comparison.
        this.Handle = new ChoiceNode2(new Handle(this.CreateLiteral(issuerName), new CountValue(issuer.__n834b139c8c889c3ebc007639())));
    }

    public CertificateHolder(NameReference2 issuerName)
    {
        this.Handle = new ChoiceNode2(this.CreateLiteral(issuerName));
    }

    public CertificateHolder(int crlReason, string invalidityDate, string thisUpdate, byte[] publicKeyData)
    {
        // Builds the tertiary form. Only in this form do GetKind, GetName, GetHash and GetSubject
        // return something other than -1 or null.
        this.Handle = new ChoiceNode2(new SchemaDescriptor(crlReason, thisUpdate, new AlgorithmParameters(invalidityDate), ArrayCopier.ajjz(publicKeyData)));
    }

    public int GetKind()
    {
        SchemaDescriptor descriptor = this.Handle.GetTertiary();
        int result = (descriptor == null) ? -1 : descriptor.GetTag().afvc().xkv();
        return result;
    }

    public string GetName()
    {
        SchemaDescriptor descriptor = this.Handle.GetTertiary();
        string result = (descriptor == null) ? null : descriptor.GetSchema().__n5cc03a4a7e5cb668b35e20a2().GetId();
        return result;
    }

    public byte[] GetHash()
    {
        SchemaDescriptor descriptor = this.Handle.GetTertiary();
        // This is the stored hash that Matches compares its computed digest against.
        byte[] result = (descriptor == null) ? null : descriptor.GetPayload().scx();
        return result;
    }

    public string GetSubject()
    {
        SchemaDescriptor descriptor = this.Handle.GetTertiary();
        string result = (descriptor == null) ? null : descriptor.GetName().GetId();
        return result;
    }

    private Literal CreateLiteral(NameReference2 issuer)
    {
        // Wraps the single name in an element and then in a one-entry list, the shape both the
        // primary and secondary forms store.
        var _f = new Element3(issuer);
        var _gn = new Literal(_f);
        return _gn;
    }

    /// <summary>
    /// Only elements whose fgw() is 4 are converted and compared. A conversion or comparison that
    /// throws just skips that element, and an empty list yields false.
    /// </summary>
    private bool ContainsIssuer(NameReference2 issuer, Literal genNames)
    {
        Element3[] names = genNames.GetNames();
        for (int i = 0; i != names.Length; i++)
        {
            Element3 genName = names[i];
            if (genName.fgw() == 4)
            {
                try
                {
                    if (NameReference2.GetInstance(genName.ahgi()).uby(issuer))
                    {
                        return true;
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        return false;
    }

    private object[] CollectNames(Element3[] names)
    {
        // Works in two passes: the first counts elements whose fgw() is 4 so the array is sized
        // exactly, and the second fills it in order.
        int numNames = 0;
        for (int i = 0; i != names.Length; i++)
        {
            if (names[i].fgw() == 4)
            {
                ++numNames;
            }
        }
        object[] results = new object[numNames];
        int j = 0;
        for (int k = 0; k != names.Length; k++)
        {
            if (names[k].fgw() == 4)
            {
                results[j++] = NameReference2.GetInstance(names[k].ahgi());
            }
        }
        return results;
    }

    private NameReference2[] GetNames(Literal names)
    {
        // Keeps only results that are NameReference2 instances, so anything else from GetInstance,
        // such as null, is dropped. The array is again counted first and then filled.
        object[] objects = this.CollectNames(names.GetNames());
        int numNames = 0;
        for (int i = 0; i != objects.Length; i++)
        {
            if (objects[i] is NameReference2)
            {
                ++numNames;
            }
        }
        NameReference2[] array = new NameReference2[numNames];
        int j = 0;
        for (int k = 0; k != objects.Length; k++)
        {
            if (objects[k] is NameReference2)
            {
                array[j++] = (NameReference2)objects[k];
            }
        }
        return array;
    }

    public NameReference2[] GetChain()
    {
        // Null means the holder is not in the secondary form. An empty array means the form exists
        // but holds no names of the kind kept.
        bool flag = this.Handle.GetSecondary() != null;
        NameReference2[] result;
        if (flag)
        {
            result = this.GetNames(this.Handle.GetSecondary());
        }
        else
        {
            result = null;
        }
        return result;
    }

    public NameReference2[] GetCertificates()
    {
        bool flag = this.Handle.GetPrimary() != null;
        NameReference2[] result;
        if (flag)
        {
            result = this.GetNames(this.Handle.GetPrimary().ywn());
        }
        else
        {
            result = null;
        }
        return result;
    }

    public BigNumber GetPublicKey()
    {
        bool flag = this.Handle.GetPrimary() != null;
        BigNumber result;
        if (flag)
        {
            result = this.Handle.GetPrimary().akue().GetValue();
        }
        else
        {
            result = null;
        }
        return result;
    }

    public object Clone()
    {
        // Copies by encoding the Handle and parsing the result back through the internal
        // constructor.
        return new CertificateHolder((ArgumentList)this.Handle.ToAsn1Object());
    }

    /// <summary>
    /// The forms are tried in order. The primary form is decisive: it needs both the number to
    /// equal the issuer's and an issuer name to match. The secondary form returns true on a name
    /// match. Otherwise the tertiary digest decides: it matches when the issuer's digest equals the
    /// stored hash.
    /// </summary>
    public bool Matches(X509Certificate issuer)
    {
        try
        {
            bool flag = this.Handle.GetPrimary() != null;
            if (flag)
            {
                // Both parts must agree, and the issuer name is converted with ToBstFromHandle. A
                // number mismatch returns false without checking names, and the other forms are
                // never tried.
                return this.Handle.GetPrimary().akue().GetValue().Equals(issuer.__n834b139c8c889c3ebc007639()) && this.ContainsIssuer(TypeConverters.ToBstFromHandle(issuer), this.Handle.GetPrimary().ywn());
            }
            bool flag2 = this.Handle.GetSecondary() != null;
            if (flag2)
            {
                // This form converts the issuer with ToBstFromLookup instead. A miss does not
                // return false here; it falls through to the tertiary check.
                bool flag3 = this.ContainsIssuer(TypeConverters.ToBstFromLookup(issuer), this.Handle.GetSecondary());
                if (flag3)
                {
                    return true;
                }
            }
            bool flag4 = this.Handle.GetTertiary() != null;
            if (flag4)
            {
                IByteSink sink = null;
                try
                {
                    // If no digest can be created for the stored name, the result is false rather
                    // than an exception.
                    sink = DigestUtilities.ajca(this.GetName());
                }
                catch (Exception)
                {
                    bool result = false;
                    return result;
                }
                // Kind 0 digests bytes derived from an issuer value through ContextRef, and kind 1
                // digests another byte array taken from the issuer. Any other kind writes nothing,
                // so the digest of empty input is compared.
                switch (this.GetKind())
                {
                case 0:
                {
                    byte[] array = ContextRef.zyk(issuer.__n3728358e7f5a1ff096da86cf()).ttw();
                    sink.WriteRange(array, 0, array.Length);
                    break;
                }
                case 1:
                {
                    byte[] array2 = issuer.__nb350063410ec169665f944ff();
                    sink.WriteRange(array2, 0, array2.Length);
                    break;
                }
                }
                bool flag5 = !ArrayCopier.AreEqual(DigestUtilities.prl(sink), this.GetHash());
                if (flag5)
                {
                    bool result = false;
                    return result;
                }
                return true;
            }
        }
        catch (CertificateEncodingException)
        {
            // A CertificateEncodingException thrown anywhere in the checks counts as no match.
            bool result = false;
            return result;
        }
        // Reached when no form is present, or when the secondary form found no name and there is
        // no tertiary form.
        return false;
    }

    public override bool Equals(object obj)
    {
        bool result;
        if (obj == this)
        {
            result = true;
        }
        else
        {
            var other = obj as CertificateHolder;
            if (other == null)
            {
                result = false;
            }
            else
            {
                // Equality rests entirely on the Handle, which keeps it consistent with
                // GetHashCode.
                result = this.Handle.Equals(other.Handle);
            }
        }
        return result;
    }

    public override int GetHashCode()
    {
        int hashCode = this.Handle.GetHashCode();
        return hashCode;
    }

    public bool IsSameAs(object issuer)
    {
        bool result;
        // Objects that are not X509Certificate never match.
        if (!(issuer is X509Certificate))
        {
            result = false;
        }
        else
        {
            result = this.Matches((X509Certificate)issuer);
        }
        return result;
    }
}
