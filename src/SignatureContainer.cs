/*
 * Wraps a parsed SignatureBlob, taken directly or parsed from a byte array or a stream, and
 * exposes its version, content and encoded bytes. Equality and hash code delegate to the wrapped
 * blob.
 */
using System;

internal sealed class SignatureContainer
{
    private SignatureBlob blob;

    public SignatureContainer(SignatureBlob source)
    {
        blob = source;
    }

    public SignatureContainer(byte[] data)
        : this(new BlobStream(data))
    {
    }

    public SignatureContainer(System.IO.Stream stream)
        : this(new BlobStream(stream))
    {
    }

    private SignatureContainer(BlobStream stream)
    {
        try
        {
            blob = SignatureBlob.Parse(stream.pav());
        }
        catch (System.Exception ex)
        {
            // Any parse failure, whatever its type, surfaces as an IOException with the cause's
            // message appended and the cause kept as the inner exception.
            throw new System.IO.IOException(StringTable.GetString2(1267735455) + ex.Message, ex);
        }
    }

    public int GetVersion()
    {
        int version = blob.Identifier().afvc().xkv();
        return version;
    }

    public object GetContent()
    {
        object result;
        SignerHandle handle = blob.Parameters();
        if (handle == null)
        {
            result = null;
        }
        else if (handle.GetFirst().Equals(FormulaConstants.Book))
        {
            try
            {
                result = new ContentWrapper(BasicOcspResponse.eya((object)Node2.FromBytes(handle.GetSecond().GetOctets())));
            }
            catch (System.Exception ex)
            {
                // Decoding failures become an OcspException carrying the full exception text and
                // the cause.
                throw new OcspException(StringTable.GetString2(1267735428) + ex, ex);
            }
        }
        else
        {
            result = handle.GetSecond();
        }
        return result;
    }

    public byte[] GetRawBytes()
    {
        byte[] result = blob.GetEncoded();
        return result;
    }

    public override bool Equals(object obj)
    {
        SignatureContainer other;
        bool result;
        if (obj == this)
        {
            result = true;
        }
        else if ((other = (obj as SignatureContainer)) == null)
        {
            result = false;
        }
        else
        {
            result = blob.Equals((object)other.blob);
        }
        return result;
    }

    public override int GetHashCode()
    {
        int result = blob.GetHashCode();
        return result;
    }
}
