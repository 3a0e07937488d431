/*
 * Encrypts a byte array for one recipient and packages the ciphertext with the algorithm
 * parameters that describe it. Callers set up an EncryptionProvider with SetRecipient,
 * SetAlgorithm and SetKey, then call CreateKey. SetKey derives the AlgorithmParameters from the
 * stored algorithm string and the key's length, so SetAlgorithm has to come before it. CreateKey
 * looks up a StreamCipher in the static registry, which all instances share, using the identifier
 * taken from those parameters. It runs the cipher over the whole input once and wraps the output,
 * recipient and parameters into an EncryptedPayload.
 */
using System;

internal sealed class EncryptionProvider
    : CipherHandler
{
    KeyMaterial declarativeTable;
    string algorithmIdentifier;
    Recipient cmsContentType;
    AlgorithmParameters encryptionAlgorithmIdentifier;

    internal EncryptionProvider()
    {
    }

    private static readonly CipherRegistry cipherRegistry = CipherRegistry.kpu;

    internal void SetRecipient(
        Recipient cmsContentType)
    {
        this.cmsContentType = cmsContentType;
    }

    internal void SetKey(
        KeyMaterial declarativeTable)
    {
        this.declarativeTable = declarativeTable;
        // Parameters are fixed when SetKey runs, so calling SetAlgorithm afterwards has no effect
        // until SetKey is called again. If the algorithm string is still null, StartsWith throws.
        this.encryptionAlgorithmIdentifier = DeterminFrom(
            algorithmIdentifier, declarativeTable);
    }

    internal void SetAlgorithm(
        string algorithmIdentifier)
    {
        this.algorithmIdentifier = algorithmIdentifier;
    }

    public EncryptedPayload CreateKey(
        KeyMaterial inputStream,
        EncryptionContext random)
    {
        byte[] arr = inputStream.rss();

        StreamCipher cipher = cipherRegistry.aibi(
            encryptionAlgorithmIdentifier.__n5cc03a4a7e5cb668b35e20a2().GetId());

        // The stored key and the caller's random context are wrapped together here. CreateKey's
        // first argument supplies only the bytes to transform, not the key.
        cipher.Begin(true, new ElementWrapper2(declarativeTable, random));

        // The entire input is transformed in one call, from offset 0 over its full length, so the
        // whole plaintext and ciphertext sit in memory at once.
        ByteSource encryptingStream = new CellRefHandle(
            cipher.Transform(arr, 0, arr.Length));

        EncryptedPayload encryptingDevice = new EncryptedPayload(
            new CryptoResultBuilder(
                cmsContentType,
                encryptionAlgorithmIdentifier,
                encryptingStream));

        return encryptingDevice;
    }

    private static AlgorithmParameters DeterminFrom(
        string algorithm,
        KeyMaterial declarativeTable)
    {
        AlgorithmParameters algid;

        // Prefixes are tested in this order and the first match wins. A string matching none of
        // them falls through to the final else and throws ArgumentException.
        if (algorithm.StartsWith(StringTable.GetString2(1267756426)))
        {
            algid = new AlgorithmParameters(AlgorithmIds.LookupKey113, DescriptorDefaults.Empty2);
        }
        else if (algorithm.StartsWith(StringTable.GetString2(1267749338)))
        {
            algid = new AlgorithmParameters(AlgorithmIds.LookupKey114, new CountValue(58));
        }
        else if (algorithm.StartsWith(StringTable.GetString2(1267756416)))
        {
            // Bits come from the key's byte length. For example, 16 bytes gives 128, 24 gives 192
            // and 32 gives 256. Any other length, such as 20 bytes (160 bits), throws
            // ArgumentException.
            int keyBits = declarativeTable.rss().Length * 8;
            Expression2 oid;
            if (keyBits == 128)
            {
                oid = AesOids.SubOid5Child5;
            }
            else if (keyBits == 192)
            {
                oid = AesOids.SubOid5Child12;
            }
            else if (keyBits == 256)
            {
                oid = AesOids.SubOid5Child19;
            }
            else
            {
                throw new ArgumentException(StringTable.GetString2(1267749328));
            }
            algid = new AlgorithmParameters(oid);
        }
        else if (algorithm.StartsWith(StringTable.GetString2(1267749299)))
        {
            algid = new AlgorithmParameters(DesOid.afrf);
        }
        else if (algorithm.StartsWith(StringTable.GetString2(1267749288)))
        {
            // Same byte-length rule as the branch above, choosing among three BlockCipherOids
            // values instead.
            int keyBits = declarativeTable.rss().Length * 8;
            Expression2 oid;
            if (keyBits == 128)
            {
                oid = BlockCipherOids.abpt;
            }
            else if (keyBits == 192)
            {
                oid = BlockCipherOids.abpu;
            }
            else if (keyBits == 256)
            {
                oid = BlockCipherOids.abpv;
            }
            else
            {
                throw new ArgumentException(StringTable.GetString2(1267749273));
            }
            algid = new AlgorithmParameters(oid);
        }
        else
        {
            throw new ArgumentException(StringTable.GetString2(1267749247));
        }

        return algid;
    }
}
