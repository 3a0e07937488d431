/*
 * Wraps a SourceHandle and exposes its identifier, signing time, encoding and extensions. An
 * optional signer name is resolved once, at construction, from the CertificateIssuer extension.
 * Both constructors assign their fields before calling ResolveSigner, because it reads
 * resolveSigner and defaultSigner. With the one-argument constructor resolveSigner stays false, so
 * the resolved signer is null. The source's GetExtension result supplies both GetSettingsCore and
 * the extension listing in ToString.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;

internal sealed class TimestampSignerInfo : SignerBase2
{
    private SourceHandle source;

    private bool resolveSigner;

    private NameReference2 defaultSigner;

    private NameReference2 resolvedSigner;

    public TimestampSignerInfo(SourceHandle source)
    {
        this.source = source;
        resolvedSigner = ResolveSigner();
    }

    public TimestampSignerInfo(SourceHandle source, bool resolveSigner, NameReference2 defaultSigner)
    {
        this.source = source;
        this.resolveSigner = resolveSigner;
        this.defaultSigner = defaultSigner;
        resolvedSigner = ResolveSigner();
    }

    private NameReference2 ResolveSigner()
    {
        if (!resolveSigner)
        {
            return null;
        }
        // A missing CertificateIssuer value falls back to defaultSigner. A present value is
        // searched for the first name whose fgw() is 4. A parse failure, or no such name, gives
        // null rather than the default.
        ByteSource value = __nac78a6e34e46d002ebd92d2e(ExtensionData.CertificateIssuer);
        if (value == null)
        {
            return defaultSigner;
        }
        try
        {
            Element3[] names = Literal.GetInstance((object)X509ExtensionUtilities.urm(value)).GetNames();
            for (int i = 0; i < names.Length; i++)
            {
                if (names[i].fgw() == 4)
                {
                    return NameReference2.GetInstance((object)names[i].ahgi());
                }
            }
        }
        catch (Exception)
        {
        }
        return null;
    }

    public NameReference2 GetResolvedSigner()
    {
        NameReference2 result = resolvedSigner;
        return result;
    }

    protected override ExtensionData GetSettingsCore()
    {
        ExtensionData result = source.GetExtension();
        return result;
    }

    public byte[] GetBytes()
    {
        try
        {
            return source.GetEncoded();
        }
        catch (Exception e)
        {
            // Encoding failures are re-thrown as CrlException with only the exception text; the original is
            // not kept as an inner exception.
            throw new CrlException(e.ToString());
        }
    }

    public BigNumber GetSubjectName()
    {
        BigNumber result = source.GetIdentifier().GetValue();
        return result;
    }

    public System.DateTime GetSigningTime()
    {
        System.DateTime result = source.GetAttributes().ajqu();
        return result;
    }

    /// <summary>
    /// True whenever the source has extension data at all, regardless of its contents.
    /// </summary>
    public bool HasCertificate()
    {
        bool result = source.GetExtension() != null;
        return result;
    }

    /// <summary>
    /// Writes subject, signing time and resolved signer, each on its own line. If the extension
    /// data lists at least one OID, it then adds a heading and one entry per extension.
    /// </summary>
    public override string ToString()
    {
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        string newLine = Platform.NewLine;
        stringBuilder.Append(StringTable.GetString2(1267767282)).Append((object)GetSubjectName()).Append(newLine);
        stringBuilder.Append(StringTable.GetString2(1267767250)).Append((object)GetSigningTime()).Append(newLine);
        stringBuilder.Append(StringTable.GetString2(1267767218)).Append((object)GetResolvedSigner()).Append(newLine);
        ExtensionData certificate = source.GetExtension();
        if (certificate != null)
        {
            System.Collections.IEnumerator enumerator = certificate.ajau().GetEnumerator();
            if (enumerator.MoveNext())
            {
                stringBuilder.Append(StringTable.GetString2(1267767186)).Append(newLine);
                while (true)
                {
                    Expression2 oid = (Expression2)enumerator.Current;
                    X509Extension extension = certificate.pin(oid);
                    // An extension without a value adds only a line break. For the others,
                    // ReasonCode and CertificateIssuer get decoded forms and any other OID is
                    // dumped with Asn1Dump.
                    if (extension.aifn() != null)
                    {
                        Node2 node = Node2.FromBytes(extension.aifn().GetOctets());
                        stringBuilder.Append(StringTable.GetString2(1267766334)).Append(extension.lnj()).Append(StringTable.GetString2(1267915390));
                        try
                        {
                            if (oid.Equals((object)ExtensionData.ReasonCode))
                            {
                                stringBuilder.Append((object)new FixedRecord(TypeTag2.afvc((object)node)));
                            }
                            else if (oid.Equals((object)ExtensionData.CertificateIssuer))
                            {
                                stringBuilder.Append(StringTable.GetString2(1267767165)).Append((object)Literal.GetInstance((object)(ArgumentList)(object)node));
                            }
                            else
                            {
                                stringBuilder.Append(oid.GetId());
                                stringBuilder.Append(StringTable.GetString2(1267766295)).Append(Asn1Dump.xsu((Expression)node));
                            }
                            stringBuilder.Append(newLine);
                        }
                        catch (Exception)
                        {
                            stringBuilder.Append(oid.GetId());
                            stringBuilder.Append(StringTable.GetString2(1267766295)).Append(StringTable.GetString2(1267766279)).Append(newLine);
                        }
                    }
                    else
                    {
                        stringBuilder.Append(newLine);
                    }
                    if (!enumerator.MoveNext())
                    {
                        break;
                    }
                }
            }
        }
        string result = stringBuilder.ToString();
        return result;
    }
}
