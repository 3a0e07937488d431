/*
 * Wraps a short byte string into whole cipher blocks and unwraps it again, using a block cipher
 * through CipherAdapter. Begin records the direction, the key with its IV and, for wrapping, a
 * source of padding bytes. Transform works only after Begin(true, ...) and TransformBack only
 * after Begin(false, ...). A wrapped value carries a length byte and three check bytes, so
 * unwrapping can reject input that does not decode to a consistent header.
 */
using System;

internal sealed class AuthenticatedCipher : StreamCipher {

    private CipherAdapter myCipherAlg;
    private ParametersWithIV myKey;
    private bool myDesiredProcess;
    private EncryptionContext myContext;

    public AuthenticatedCipher(IDigestCalculator cipher) {
        myCipherAlg = new CipherAdapter(cipher);
    }

    /// <summary>
    /// With an ElementWrapper2 the padding source and the key both come from the wrapper; otherwise
    /// a new EncryptionContext is made only when encrypting, since TransformBack never reads
    /// myContext.
    /// </summary>
    public void Begin(bool forEncryption, Element parameters) {
        myDesiredProcess = forEncryption;
        if (parameters is ElementWrapper2) {
            ElementWrapper2 param = (ElementWrapper2)parameters;
            myContext = param.GetRandom();
            myKey = (ParametersWithIV)param.GetInner();
        } else {
            if (forEncryption) {
                myContext = new EncryptionContext();
            }
            myKey = (ParametersWithIV)parameters;
        }
    }

    public string GetText() {
        return myCipherAlg.GetUnderlying().GetName() + StringTable.GetString2(1267742243);
    }

    public byte[] Transform(byte[] input, int inputOffset, int length) {
        if (!myDesiredProcess) {
            throw new System.InvalidOperationException(StringTable.GetString2(1267742224));
        }
        myCipherAlg.Begin(true, myKey);
        int blockSize = myCipherAlg.GetBlockSize();
        byte[] out_bytes;
        // The output is at least two blocks, otherwise the 4-byte header plus data rounded up to
        // whole blocks: with blockSize 8, length 5 gives 16 bytes and length 16 gives 20 rounded
        // up to 24.
        if (length + 4 < blockSize * 2) {
            out_bytes = new byte[blockSize * 2];
        } else {
            out_bytes = new byte[((length + 4) % blockSize == 0 ? (length + 4) : (((length + 4) / blockSize + 1) * blockSize))];
        }

        // Byte 0 keeps only the low 8 bits of length, and bytes 1 to 3 are the complement of the
        // first three input bytes, so input must hold at least three bytes from inputOffset.
        out_bytes[0] = (byte)length;
        out_bytes[1] = (byte)~input[inputOffset];
        out_bytes[2] = (byte)~input[inputOffset + 1];
        out_bytes[3] = (byte)~input[inputOffset + 2];

        Array.Copy(input, inputOffset, out_bytes, 4, length);

        myContext.NextBytes(out_bytes, length + 4, out_bytes.Length - length - 4);
        int i;
        // Both passes encrypt every block in place, and Begin runs only once before them, so
        // nothing here resets the adapter between the two passes.
        for (i = 0; i < out_bytes.Length; i += blockSize) {
            myCipherAlg.Compute(out_bytes, i, out_bytes, i);
        }
        for (int j = 0; j < out_bytes.Length; j += blockSize) {
            myCipherAlg.Compute(out_bytes, j, out_bytes, j);
        }

        return out_bytes;
    }

    public byte[] TransformBack(byte[] input, int inputOffset, int length) {
        if (myDesiredProcess) {
            throw new System.InvalidOperationException(StringTable.GetString2(1267742717));
        }

        int blockSize = myCipherAlg.GetBlockSize();
        if (length < 2 * blockSize) {
            throw new PaddingException(StringTable.GetString2(1267742680));
        }

        byte[] blockBuf = new byte[length];
        byte[] iv = new byte[blockSize];

        Array.Copy(input, inputOffset, blockBuf, 0, length);
        Array.Copy(input, inputOffset, iv, 0, iv.Length);

        myCipherAlg.Begin(false, new ParametersWithIV(myKey.GetKey(), iv));

        for (int offset = blockSize; offset < blockBuf.Length; offset += blockSize) {
            myCipherAlg.Compute(blockBuf, offset, blockBuf, offset);
        }
        // The last block from decrypting blocks 1 onward becomes the IV for decrypting block 0
        // alone; only then is the adapter reset to the original key and IV for a final pass over
        // every block.
        Array.Copy(blockBuf, blockBuf.Length - iv.Length, iv, 0, iv.Length);
        myCipherAlg.Begin(false, new ParametersWithIV(myKey.GetKey(), iv));

        myCipherAlg.Compute(blockBuf, 0, blockBuf, 0);
        myCipherAlg.Begin(false, myKey);

        for (int offset = 0; offset < blockBuf.Length; offset += blockSize) {
            myCipherAlg.Compute(blockBuf, offset, blockBuf, offset);
        }
        if ((blockBuf[0] & 0xff) > blockBuf.Length - 4) {
            throw new PaddingException(StringTable.GetString2(1267742658));
        }

        byte[] out_bytes = new byte[blockBuf[0] & 0xff];

        Array.Copy(blockBuf, 4, out_bytes, 0, blockBuf[0]);

        // Any mismatch between a stored complement and its output byte sets bits through OR, so a
        // difference in any of the three leaves checkSum nonzero, and all three bytes are always
        // compared.
        int checkSum = 0;
        for (int i = 0; i < 3; i++) {
            byte inv = (byte)~blockBuf[1 + i];
            checkSum |= inv ^ out_bytes[i];
        }

        if (checkSum != 0) {
            throw new PaddingException(StringTable.GetString2(1267742638));
        }

        return out_bytes;
    }
}
