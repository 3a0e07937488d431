/*
 * Keeps an ordered list of secret keys, with the primary key first, plus a separate list of public
 * subkeys. The stream constructor reads a primary secret packet with its trust, signatures and
 * user attributes, then any run of secret or public subkey packets, sorting each into its list.
 * The static methods never modify a ring; they build a new one, and all except Transform reuse the
 * original's public-subkey list.
 */
using System;
using System.Collections;
using System.IO;

internal sealed class KeyRing : AttributeParser
{
    private readonly IList secretKeys;
    private readonly IList extraPublicKeys;

    internal KeyRing(IList secretKeys)
        : this(secretKeys, Platform.CreateArrayList())
    {
    }

    private KeyRing(IList secretKeys, IList extraPublicKeys)
    {
        this.secretKeys = secretKeys;
        this.extraPublicKeys = extraPublicKeys;
    }

    public KeyRing(byte[] encoding)
        : this(new MemoryStream(encoding))
    {
    }

    public KeyRing(Stream inputStream)
    {
        this.secretKeys = Platform.CreateArrayList();
        this.extraPublicKeys = Platform.CreateArrayList();
        PictureSettings reader = PictureSettings.Wrap(inputStream);
        HashingConstants initialTag = reader.NextTag();
        // Only a secret key or secret subkey tag may start the ring; otherwise the IOException
        // message carries the tag number, formatted with a table-supplied format.
        if (initialTag != HashingConstants.SecretKey && initialTag != HashingConstants.SecretSubkey)
        {
            throw new IOException(StringTable.GetString2(1267753651) + ((int)initialTag).ToString(StringTable.GetString2(1267942975)));
        }

        SecretKeyPacket secretPacket = (SecretKeyPacket)reader.ReadPacket();
        // Packets tagged Experimental2 are skipped here and after each secret subkey, but not
        // after public subkeys.
        while (reader.NextTag() == HashingConstants.Experimental2)
        {
            reader.ReadPacket();
        }

        TrustRecord trust = AttributeParser.ReadTrustAnchor(reader);
        IList signatures = AttributeParser.ReadSignatures(reader);
        IList ids, idTrusts, idSignatures;
        AttributeParser.ReadAttributes(reader, out ids, out idTrusts, out idSignatures);
        this.secretKeys.Add(new SecretKey(secretPacket, new PublicKey(secretPacket.GetPublicKeyPacket(), trust, signatures, ids, idTrusts, idSignatures)));

        // The loop ends at the first tag that is neither kind of subkey, leaving that packet and
        // the rest of the stream unread. Subkeys are read without user attributes.
        while (reader.NextTag() == HashingConstants.SecretSubkey || reader.NextTag() == HashingConstants.PublicSubkey)
        {
            if (reader.NextTag() == HashingConstants.SecretSubkey)
            {
                SecretSubkeyPacket subkeyPacket = (SecretSubkeyPacket)reader.ReadPacket();
                while (reader.NextTag() == HashingConstants.Experimental2)
                {
                    reader.ReadPacket();
                }

                TrustRecord subkeyTrust = AttributeParser.ReadTrustAnchor(reader);
                IList subkeySignatures = AttributeParser.ReadSignatures(reader);
                this.secretKeys.Add(new SecretKey(subkeyPacket, new PublicKey(subkeyPacket.GetPublicKeyPacket(), subkeyTrust, subkeySignatures)));
            }
            else
            {
                PublicSubkeyPacket publicPacket = (PublicSubkeyPacket)reader.ReadPacket();
                TrustRecord publicTrust = AttributeParser.ReadTrustAnchor(reader);
                IList publicSignatures = AttributeParser.ReadSignatures(reader);
                this.extraPublicKeys.Add(new PublicKey(publicPacket, publicTrust, publicSignatures));
            }
        }
    }

    /// <summary>
    /// Both primary accessors assume a non-empty list whose first entry is the primary; parsing
    /// puts it there, and WithPacket inserts a new master key at the front.
    /// </summary>
    public PublicKey GetPrimaryInfo()
    {
        return ((SecretKey)this.secretKeys[0]).GetPublicKey();
    }

    public SecretKey GetPrimaryPacket()
    {
        return (SecretKey)this.secretKeys[0];
    }

    public IEnumerable GetPackets()
    {
        return new EnumerableWrapper(this.secretKeys);
    }

    public SecretKey FindPacketById(long keyId)
    {
        foreach (SecretKey key in this.secretKeys)
        {
            if (keyId == key.GetKeyId())
            {
                return key;
            }
        }

        return null;
    }

    public IEnumerable GetSecondaryPackets()
    {
        return new EnumerableWrapper(this.extraPublicKeys);
    }

    public byte[] ToBytes()
    {
        MemoryStream stream = new MemoryStream();
        this.WriteTo(stream);
        return stream.ToArray();
    }

    /// <summary>
    /// Secret keys are written before public subkeys, so subkeys that were interleaved in the input
    /// come out as two separate groups.
    /// </summary>
    public void WriteTo(Stream outputStream)
    {
        if (outputStream == null)
        {
            throw new ArgumentNullException(StringTable.GetString2(1267753587));
        }

        foreach (SecretKey key in this.secretKeys)
        {
            key.Encode(outputStream);
        }

        foreach (PublicKey key in this.extraPublicKeys)
        {
            key.Encode(outputStream);
        }
    }

    /// <summary>
    /// Pairs each secret key with the public key of the same id from publicRing, and a
    /// MissingPropertyException from that lookup surfaces as InvalidOperationException. The
    /// one-argument constructor gives the result an empty public-subkey list.
    /// </summary>
    public static KeyRing Transform(KeyRing ring, PublicKeyRing publicRing)
    {
        IList keys = Platform.CreateArrayList(ring.secretKeys.Count);
        foreach (SecretKey key in ring.secretKeys)
        {
            PublicKey publicKey = null;
            try
            {
                publicKey = publicRing.GetPublicKey(key.GetKeyId());
            }
            catch (MissingPropertyException ex)
            {
                throw new InvalidOperationException(ex.Message, ex);
            }

            keys.Add(SecretKey.ReplacePublicKey(key, publicKey));
        }

        return new KeyRing(keys);
    }

    /// <summary>
    /// Re-protects every secret key under the new pass phrase, keeping their order; the result
    /// shares the original ring's public-subkey list object.
    /// </summary>
    public static KeyRing Encrypt(KeyRing ring, char[] oldPassPhrase, char[] newPassPhrase, CipherAlgorithm algorithm, EncryptionContext context)
    {
        IList keys = Platform.CreateArrayList(ring.secretKeys.Count);
        foreach (SecretKey key in ring.GetPackets())
        {
            keys.Add(SecretKey.CopyWithNewPassword(key, oldPassPhrase, newPassPhrase, algorithm, context));
        }

        return new KeyRing(keys, ring.extraPublicKeys);
    }

    /// <summary>
    /// Replaces, in place, every key whose id matches key's. With no match, a master key goes to
    /// the front, or throws ArgumentException if the ring already has one, and any other key is
    /// appended. Example: [M, S1] plus a new S2 gives [M, S1, S2], while a key with M's id gives
    /// [that key, S1].
    /// </summary>
    public static KeyRing WithPacket(KeyRing ring, SecretKey key)
    {
        IList keys = Platform.CreateArrayList(ring.secretKeys);
        bool replaced = false;
        bool hasMasterKey = false;
        for (int i = 0; i != keys.Count; i++)
        {
            SecretKey current = (SecretKey)keys[i];
            if (current.GetKeyId() == key.GetKeyId())
            {
                replaced = true;
                keys[i] = key;
            }

            if (current.IsMasterKey())
            {
                hasMasterKey = true;
            }
        }

        if (!replaced)
        {
            if (key.IsMasterKey())
            {
                if (hasMasterKey)
                {
                    throw new ArgumentException(StringTable.GetString2(1267753213));
                }

                keys.Insert(0, key);
            }
            else
            {
                keys.Add(key);
            }
        }

        return new KeyRing(keys, ring.extraPublicKeys);
    }

    /// <summary>
    /// Drops the keys whose id matches and returns the new ring, or returns null when no key
    /// matched.
    /// </summary>
    public static KeyRing WithoutPacket(KeyRing ring, SecretKey key)
    {
        IList keys = Platform.CreateArrayList(ring.secretKeys);
        bool removed = false;
        for (int i = 0; i < keys.Count; i++)
        {
            SecretKey current = (SecretKey)keys[i];
            if (current.GetKeyId() == key.GetKeyId())
            {
                removed = true;
                keys.RemoveAt(i);
            }
        }

        return removed ? new KeyRing(keys, ring.extraPublicKeys) : null;
    }
}
