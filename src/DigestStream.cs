/*
 * Checks a password against a salted verifier held in a header, then applies an RC4 keystream that
 * is rekeyed for every 1024-byte block. Start derives a key from the password and salt, decrypts
 * the verifier with it and compares the verifier's hash; only on a match does it keep the cipher
 * and block key. Advance skips keystream for bytes that are not processed and Write XORs data in
 * place; both move position forward and rekey with the block number whenever a block boundary is
 * crossed.
 */
using System;
using System.Text;

internal sealed class DigestStream : Stream2
{
    private uint position;
    private string password;
    private Rc4Cipher cipher;
    private int blockIndex;
    private byte[] scratch;
    private byte[] blockKey;

    public DigestStream()
    {
        position = 0u;
        scratch = new byte[1024];
        blockKey = null;
        cipher = null;
        blockIndex = 0;
    }

    public override int Start(byte[] header, string password)
    {
        int result = 1;
        this.password = password;
        int length = this.password.Length;
        Rc4Cipher rc4 = null;
        Hash hash = null;
        byte[] salt = new byte[16];
        byte[] verifier = new byte[64];
        byte[] verifierHash = new byte[16];
        byte[] data = new byte[64];
        byte[] digest = new byte[16];
        byte[] keyDigest = new byte[16];
        // A limit of 31 UTF-16 characters keeps the padded password within two 64-byte blocks.
        if (length > 31)
        {
            result = -1004;
        }
        if (result == 1)
        {
            // The header holds the 16-byte salt at offset 6, the encrypted verifier at 22 and its
            // encrypted hash at 38.
            Buffer.BlockCopy(header, 6, salt, 0, 16);
            Buffer.BlockCopy(header, 22, verifier, 0, 16);
            Buffer.BlockCopy(header, 38, verifierHash, 0, 16);
            Array.Clear(data, 0, 64);
            byte[] message = new byte[128];
            Buffer.BlockCopy(Encoding.Unicode.GetBytes(password), 0, message, 0, length * 2);
            // Padding is done by hand: a 0x80 byte after the UTF-16 password, then the bit count
            // little-endian near the end of the last 64-byte block; for 10 characters the marker
            // sits at byte 20 and 160 bits are written as 160 and 0 at bytes 56 and 57.
            message[length * 2] = 128;
            // From 28 characters on, 56 password bytes and the marker leave no room for the length
            // in the first block, so it moves to the end of a second block.
            int end = length > 27 ? 120 : 56;
            message[end] = (byte)(length << 4);
            message[end + 1] = (byte)(length >> 4);
            if (end == 56)
            {
                Buffer.BlockCopy(message, 0, data, 0, 64);
                Hash.ajbo(data, 64, digest);
            }
            else
            {
                Hash block = new Hash();
                Buffer.BlockCopy(message, 0, data, 0, 64);
                block.poq(data, 64);
                Buffer.BlockCopy(message, 64, data, 0, 64);
                block.poq(data, 64);
                block.por(digest);
            }

            // Sixteen copies of five digest bytes followed by the 16-byte salt are fed through
            // 64-byte blocks; these 21-byte units straddle block edges, so a unit's digest bytes
            // may be split across two blocks. That makes 336 bytes, five full blocks plus 16,
            // which is why the loop stops when offset reaches 16.
            int offset = 0;
            int source = 0;
            int chunk = 5;
            hash = new Hash();
            while (offset != 16)
            {
                if (64 - offset < 5)
                {
                    chunk = 64 - offset;
                }
                Buffer.BlockCopy(digest, source, data, offset, chunk);
                offset += chunk;
                if (offset == 64)
                {
                    hash.poq(data, 64);
                    source = chunk;
                    chunk = 5 - chunk;
                    offset = 0;
                }
                else
                {
                    source = 0;
                    chunk = 5;
                    Buffer.BlockCopy(salt, 0, data, offset, 16);
                    offset += 16;
                }
            }
            // The last 16 bytes are padded with 0x80 and a bit count of 0x0A80, which is 2688 bits
            // for the 336 bytes hashed.
            data[16] = 128;
            Array.Clear(data, 17, 47);
            data[56] = 128;
            data[57] = 10;
            hash.poq(data, 64);
            hash.por(keyDigest);

            rc4 = new Rc4Cipher();
            rc4.DeriveKey(0u, keyDigest);
            rc4.XorKeystream(verifier, 0, 16);
            rc4.XorKeystream(verifierHash, 0, 16);
            // The decrypted 16-byte verifier is padded as a single block with a bit count of 0x80,
            // 128 bits, and its hash must equal the decrypted verifier hash.
            verifier[16] = 128;
            Array.Clear(verifier, 17, 47);
            verifier[56] = 128;
            Hash.ajbo(verifier, 64, digest);
            for (int i = 0; i < 16; i++)
            {
                if (digest[i] != verifierHash[i])
                {
                    result = -1005;
                    break;
                }
            }
            if (result == 1)
            {
                // blockIndex -1 matches no real block, so the first Advance always rekeys.
                blockIndex = -1;
                blockKey = hash.ajbn();
                cipher = rc4;
            }
        }
        return result;
    }

    public override void Advance(int count)
    {
        if (count > 0)
        {
            int total = count;
            // Only the block holding the new position matters: after a rekey just the bytes past
            // that block's start are discarded, so position 1000 with count 100 rekeys block 1 and
            // discards 76 bytes.
            int target = (int)((position + (long)count) / 1024L);
            if (target != blockIndex)
            {
                blockIndex = target;
                cipher.DeriveKey((uint)blockIndex, blockKey);
                count = (int)((position + (long)count) % 1024L);
            }
            cipher.XorKeystream(scratch, 0, count);
            position = (uint)(position + (long)total);
        }
    }

    public override void Write(byte[] data, int count)
    {
        if (count > 0)
        {
            int total = count;
            int offset = 0;
            uint current = position;
            // The loop relies on blockIndex already naming the block of position, as Advance
            // leaves it; each pass finishes the current block, so from position 1000 with count
            // 100 it XORs 24 bytes, rekeys block 1 and leaves 76 for the final call.
            while (blockIndex != (int)(current + (long)count) / 1024)
            {
                int chunk = 1024 - ((int)current & 1023);
                cipher.XorKeystream(data, offset, chunk);
                offset += chunk;
                current += (uint)chunk;
                count -= chunk;
                blockIndex++;
                cipher.DeriveKey((uint)blockIndex, blockKey);
            }
            cipher.XorKeystream(data, offset, count);
            position += (uint)total;
        }
    }
}
