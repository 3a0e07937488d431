using System;
using System.Security.Cryptography;

/// <summary>
/// The standard security handler of PDF (revision 3 with 128-bit RC4, or revision 4 with AES-128
/// in CBC mode): it derives the owner and user keys (O, U) and the file key from the passwords,
/// the permissions and the file identifier, and encrypts each string and stream with the key of
/// the object it belongs to.
/// </summary>
internal sealed class PdfEncryptor
{
    /// <summary>The 32 bytes a password is padded with.</summary>
    private static readonly byte[] Padding =
    {
        0x28, 0xBF, 0x4E, 0x5E, 0x4E, 0x75, 0x8A, 0x41, 0x64, 0x00, 0x4E, 0x56, 0xFF, 0xFA, 0x01, 0x08,
        0x2E, 0x2E, 0x00, 0xB6, 0xD0, 0x68, 0x3E, 0x80, 0x2F, 0x0C, 0xA9, 0xFE, 0x64, 0x53, 0x69, 0x7A
    };

    private const int KeyLength = 16;

    private bool aes;
    private byte[] key;
    private byte[] objectKey;
    private bool suspended;

    /// <summary>The owner key (O).</summary>
    public byte[] OwnerKey;

    /// <summary>The user key (U).</summary>
    public byte[] UserKey;

    /// <summary>The permission bits (P).</summary>
    public int Permissions;

    /// <summary>The first part of the file identifier the keys are derived with.</summary>
    public byte[] DocumentId;

    /// <summary>
    /// Chooses the cipher: AES where useAes is 1, else RC4. revision 0 takes the revision that
    /// goes with the cipher (4 for AES, 3 for RC4).
    /// </summary>
    public void Initialize(int useAes, int revision)
    {
        aes = useAes == 1;
    }

    public bool IsAes()
    {
        return aes;
    }

    /// <summary>
    /// Derives O (algorithm 3), the file key (algorithm 2) and U (algorithm 5) from the passwords
    /// (no owner password: the user password stands for it) and the permissions.
    /// </summary>
    public void ComputeKeys(byte[] userPassword, byte[] ownerPassword, int permissions)
    {
        Permissions = permissions;
        DocumentId = CreateDocumentId();
        byte[] userPadded = Pad(userPassword);
        byte[] ownerPadded = Pad(ownerPassword ?? userPassword);
        using (MD5 md5 = MD5.Create())
        {
            byte[] ownerHash = md5.ComputeHash(ownerPadded);
            for (int i = 0; i < 50; i++)
            {
                ownerHash = md5.ComputeHash(ownerHash, 0, KeyLength);
            }
            byte[] ownerKey = new byte[KeyLength];
            Array.Copy(ownerHash, ownerKey, KeyLength);
            OwnerKey = Rc4Rounds(ownerKey, userPadded);

            byte[] input = new byte[32 + OwnerKey.Length + 4 + DocumentId.Length];
            Array.Copy(userPadded, 0, input, 0, 32);
            Array.Copy(OwnerKey, 0, input, 32, OwnerKey.Length);
            input[32 + OwnerKey.Length] = (byte)permissions;
            input[33 + OwnerKey.Length] = (byte)(permissions >> 8);
            input[34 + OwnerKey.Length] = (byte)(permissions >> 16);
            input[35 + OwnerKey.Length] = (byte)(permissions >> 24);
            Array.Copy(DocumentId, 0, input, 36 + OwnerKey.Length, DocumentId.Length);
            byte[] hash = md5.ComputeHash(input);
            for (int i = 0; i < 50; i++)
            {
                hash = md5.ComputeHash(hash, 0, KeyLength);
            }
            key = new byte[KeyLength];
            Array.Copy(hash, key, KeyLength);

            byte[] check = new byte[32 + DocumentId.Length];
            Array.Copy(Padding, check, 32);
            Array.Copy(DocumentId, 0, check, 32, DocumentId.Length);
            byte[] user = Rc4Rounds(key, md5.ComputeHash(check));
            UserKey = new byte[32];
            Array.Copy(user, UserKey, user.Length);
            Array.Copy(Padding, 0, UserKey, user.Length, 32 - user.Length);
        }
    }

    /// <summary>The password's first 32 bytes, filled up with the padding.</summary>
    private static byte[] Pad(byte[] password)
    {
        byte[] padded = new byte[32];
        int length = password == null ? 0 : Math.Min(32, password.Length);
        if (length > 0)
        {
            Array.Copy(password, padded, length);
        }
        Array.Copy(Padding, 0, padded, length, 32 - length);
        return padded;
    }

    /// <summary>
    /// The data encrypted with the key, then 19 more times with the key's bytes each xor-ed with
    /// the round (1 … 19).
    /// </summary>
    private static byte[] Rc4Rounds(byte[] baseKey, byte[] data)
    {
        byte[] result = (byte[])data.Clone();
        byte[] roundKey = new byte[baseKey.Length];
        for (int round = 0; round < 20; round++)
        {
            for (int i = 0; i < baseKey.Length; i++)
            {
                roundKey[i] = (byte)(baseKey[i] ^ round);
            }
            Rc4Cipher cipher = new Rc4Cipher();
            cipher.KeySchedule(roundKey, roundKey.Length);
            cipher.XorKeystream(result, 0, result.Length);
        }
        return result;
    }

    /// <summary>
    /// Makes the key of the object (algorithm 1): strings and streams written after this are
    /// encrypted for it.
    /// </summary>
    public void SetObject(int number, int generation)
    {
        byte[] input = new byte[KeyLength + 5 + (aes ? 4 : 0)];
        Array.Copy(key, input, KeyLength);
        input[KeyLength] = (byte)number;
        input[KeyLength + 1] = (byte)(number >> 8);
        input[KeyLength + 2] = (byte)(number >> 16);
        input[KeyLength + 3] = (byte)generation;
        input[KeyLength + 4] = (byte)(generation >> 8);
        if (aes)
        {
            // "sAlT"
            input[KeyLength + 5] = 0x73;
            input[KeyLength + 6] = 0x41;
            input[KeyLength + 7] = 0x6C;
            input[KeyLength + 8] = 0x54;
        }
        using (MD5 md5 = MD5.Create())
        {
            byte[] hash = md5.ComputeHash(input);
            objectKey = new byte[Math.Min(KeyLength + 5, 16)];
            Array.Copy(hash, objectKey, objectKey.Length);
        }
    }

    /// <summary>
    /// The data encrypted with the current object's key: RC4, or AES-128-CBC with a random
    /// initialisation vector before the data and PKCS #7 padding.
    /// </summary>
    public byte[] Encrypt(byte[] data)
    {
        if (!aes)
        {
            byte[] result = (byte[])data.Clone();
            Rc4Cipher cipher = new Rc4Cipher();
            cipher.KeySchedule(objectKey, objectKey.Length);
            cipher.XorKeystream(result, 0, result.Length);
            return result;
        }
        using (Aes cipher = Aes.Create())
        {
            cipher.Key = objectKey;
            cipher.Mode = CipherMode.CBC;
            cipher.Padding = PaddingMode.PKCS7;
            cipher.GenerateIV();
            using (ICryptoTransform encryptor = cipher.CreateEncryptor())
            {
                byte[] encrypted = encryptor.TransformFinalBlock(data, 0, data.Length);
                byte[] result = new byte[cipher.IV.Length + encrypted.Length];
                Array.Copy(cipher.IV, result, cipher.IV.Length);
                Array.Copy(encrypted, 0, result, cipher.IV.Length, encrypted.Length);
                return result;
            }
        }
    }

    /// <summary>True while strings are written as they are (the signature's contents).</summary>
    public bool IsSuspended()
    {
        return suspended;
    }

    public void Suspend(bool value)
    {
        suspended = value;
    }

    /// <summary>A new file identifier: 16 random bytes.</summary>
    public static byte[] CreateDocumentId()
    {
        byte[] id = new byte[16];
        using (RandomNumberGenerator random = RandomNumberGenerator.Create())
        {
            random.GetBytes(id);
        }
        return id;
    }
}
