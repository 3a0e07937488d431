/*
 * Signs or verifies by pairing an engine with a digest; Put and PutBytes feed only the digest.
 * Open must come first: it fixes the direction, checks the key against it, resets the digest and
 * initializes the engine. Complete runs the digest output through engine.ReadBytes, while PutAll
 * runs the signature through it and compares the result with the digest output.
 */
using System;

internal sealed class CryptoWriter : IByteSink2
{
    private readonly IByteStreamReader engine;
    private readonly IByteSink digest;
    private bool forSigning;
    public CryptoWriter(IByteStreamReader engine, IByteSink digest)
    {
        this.engine = engine;
        this.digest = digest;
    }

    public string Name
    {
        get
        {
            string name = string.Concat(new string[]
            {
                StringTable.GetString2(1267739011),
                engine.GetName(),
                StringTable.GetString2(1267868138),
                digest.Name,
                StringTable.GetString2(1267861834)
            });
            return name;
        }
    }

    public void Open(bool forSigning, Element parameters)
    {
        this.forSigning = forSigning;
        HashAlgorithm key;
        // parameters may be an ElementWrapper2 whose inner value is the key. The engine still
        // receives parameters exactly as passed.
        if (parameters is ElementWrapper2)
        {
            key = (HashAlgorithm)((ElementWrapper2)parameters).GetInner();
        }
        else
        {
            key = (HashAlgorithm)parameters;
        }

        // Signing needs a private key and verifying rejects one. Either mismatch throws before the
        // digest is reset.
        if (forSigning && !key.IsPrivate())
        {
            throw new KeyUsageException(StringTable.GetString2(1267739004));
        }

        if (!forSigning && key.IsPrivate())
        {
            throw new KeyUsageException(StringTable.GetString2(1267738960));
        }

        Reset();
        engine.Initialize(forSigning, parameters);
    }

    public void Put(byte value)
    {
        digest.Write(value);
    }

    public void PutBytes(byte[] buffer, int offset, int length)
    {
        digest.WriteRange(buffer, offset, length);
    }

    public byte[] Complete()
    {
        if (!forSigning)
        {
            throw new InvalidOperationException(StringTable.GetString2(1267738920));
        }

        byte[] hash = new byte[digest.Capacity()];
        digest.Read(hash, 0);
        byte[] result = engine.ReadBytes(hash, 0, hash.Length);
        return result;
    }

    public bool PutAll(byte[] signature)
    {
        if (forSigning)
        {
            throw new InvalidOperationException(StringTable.GetString2(1267739370));
        }

        byte[] hash = new byte[digest.Capacity()];
        digest.Read(hash, 0);
        try
        {
            byte[] decoded = engine.ReadBytes(signature, 0, signature.Length);
            // Any exception from the engine counts as a mismatch and yields false.
            return ArrayCopier.AreEqual(decoded, hash);
        }
        catch (Exception)
        {
            return false;
        }
    }

    public void Reset()
    {
        digest.Reset();
    }
}
