/// <summary>
/// Decrypts a public-key-encrypted packet in two stages. RecoverSessionData runs the private key
/// over the session-key packet's encrypted numbers and checks the result's trailing 16-bit sum.
/// OpenDecrypted then uses that result's first byte to pick a symmetric cipher, and the bytes
/// between it and the checksum as the key, to read the inherited packet's stream. For an
/// IntegrityPacket the output also passes through a TruncatedStream and a SHA-1 HashingStream, both
/// held in inherited fields. Every call that needs the session data decrypts it again.
/// </summary>
sealed class PublicKeyEncryptedData : EncryptedData {
	SessionKeyPacket keyData;

	internal PublicKeyEncryptedData(SessionKeyPacket keyData, PictureBase packet) : base(packet) {
		this.keyData = keyData;
	}

	/// <summary>
	/// The RSA and ElGamal kinds each map to one cipher name. Any other algorithm, and any failure
	/// during the lookup, surfaces as MissingPropertyException; an exception that is already of
	/// that type is rethrown as is.
	/// </summary>
	static BufferBase CreateKeyCipher(PublicKeyAlgorithm algorithm) {
		try {
			switch (algorithm) {
			case PublicKeyAlgorithm.RsaEncrypt:
			case PublicKeyAlgorithm.RsaGeneral:
				return CipherUtilities.GetCipher(StringTable.GetString2(1267759714));

			case PublicKeyAlgorithm.ElGamalEncrypt:
			case PublicKeyAlgorithm.ElGamalGeneral:
				return CipherUtilities.GetCipher(StringTable.GetString2(1267759690));

			default:
				throw new MissingPropertyException(StringTable.GetString2(1267760097) + algorithm.ToString());
			}
		} catch (MissingPropertyException) {
			throw;
		} catch (System.Exception e) {
			throw new MissingPropertyException(StringTable.GetString2(1267759873), e);
		}
	}

	/// <summary>
	/// Sums bytes 1 through Length-3 as unsigned values, leaving out byte 0, the algorithm id. It
	/// then compares the last two bytes with the sum's low 16 bits, high byte first. Example:
	/// middle bytes 0x80 and 0x90 sum to 0x110, so the data must end 0x01 0x10. The loop expects at
	/// least three bytes.
	/// </summary>
	bool HasValidChecksum(byte[] data) {
		int sum = 0;

		for (int i = 1; i != data.Length - 2; i++) {
			sum += data[i] & 0xff;
		}

		return data[data.Length - 2] == (byte)(sum >> 8) && data[data.Length - 1] == (byte)sum;
	}
	/// <summary>
	/// Returns the session-key packet's key id without using any private key.
	/// </summary>
	public long Process() {
		return keyData.GetKeyId();
	}

	public CipherAlgorithm Process(PrivateKey privateKey) {
		byte[] sessionData = RecoverSessionData(privateKey);

		return (CipherAlgorithm)sessionData[0];
	}

	public System.IO.Stream OpenDecrypted(PrivateKey privateKey) {
		string cipherName;
		BufferBase cipher;

		byte[] sessionData = RecoverSessionData(privateKey);
		string text = AlgorithmNames.GetName((CipherAlgorithm)(int)sessionData[0]);

		cipherName = text;
		try {
			if (this.encData is IntegrityPacket) {
				cipherName += StringTable.GetString2(1267759743);
			} else {
				cipherName += StringTable.GetString2(1267759909);
			}

			cipher = CipherUtilities.GetCipher(cipherName);
		} catch (MissingPropertyException) {
			throw;
		} catch (System.Exception ex) {
			throw new MissingPropertyException(StringTable.GetString2(1267754986), ex);
		}

		if (cipher == null) {
			return encData.GetInputStream();
		}

		try {
			// The key starts after the algorithm byte and stops before the two checksum bytes. For
			// example, 19 bytes of session data give a 16-byte key.
			KeyMaterial key = new KeyMaterial(sessionData, 1, sessionData.Length - 3);

			// This zero-filled array serves first as the one-block IV and later as the buffer for
			// the prefix read below.
			byte[] array = new byte[cipher.GetBlockSize()];
			cipher.Initialize(false, new ParametersWithIV(key, array));

			this.encStream = PictureSettings.Wrap(new CipherStream(encData.GetInputStream(), cipher));
			if (this.encData is IntegrityPacket) {
				this.truncStream = new TruncatedStream(this.encStream);
				string text2 = AlgorithmNames.GetName(DigestAlgorithm.Sha1);
				IByteSink enc = DigestUtilities.ajca(text2);
				this.encStream = new HashingStream(this.truncStream, enc);
			}

			// Reads one block of prefix plus two more bytes, throwing if the stream ends first.
			// The returned stream therefore starts at the data that follows them.
			if (StreamUtil.ReadFully(this.encStream, array, 0, array.Length) < array.Length) {
				throw new System.IO.EndOfStreamException(StringTable.GetString2(1267754463));
			}

			int check1 = this.encStream.ReadByte();
			int check2 = this.encStream.ReadByte();

			if (check1 < 0 || check2 < 0) {
				throw new System.IO.EndOfStreamException(StringTable.GetString2(1267754463));
			}
		} catch (MissingPropertyException) {
			throw;
		} catch (System.Exception ex2) {
			throw new MissingPropertyException(StringTable.GetString2(1267754954), ex2);
		}

		return this.encStream;
	}

	byte[] RecoverSessionData(PrivateKey privateKey) {
		BufferBase cipher = CreateKeyCipher(keyData.GetAlgorithm());
		try {
			cipher.Initialize(false, privateKey.GetKey());
		} catch (InvalidKeyException ex) {
			throw new MissingPropertyException(StringTable.GetString2(1267754926), ex);
		}

		BigNumber[] array = keyData.GetEncSessionKey();

		if (keyData.GetAlgorithm() == PublicKeyAlgorithm.RsaEncrypt || keyData.GetAlgorithm() == PublicKeyAlgorithm.RsaGeneral) {
			cipher.ProcessBytes(array[0].GetMagnitude());
		} else {
			// ElGamal brings each of the two numbers to exactly the byte length of p before
			// decryption. With a 1024-bit p, size is (1024+7)/8 = 128. A 129-byte encoding drops
			// its first byte (num = 1), and a 127-byte one gets one zero byte in front (num = -1).
			ElGamalPrivateKey elGamalKey = (ElGamalPrivateKey)privateKey.GetKey();

			int size = (elGamalKey.GetParameters().GetP().BitLength() + 7) / 8;

			byte[] array2 = array[0].ToBytes();

			int num = array2.Length - size;

			if (num >= 0) {
				cipher.ProcessBytes(array2, num, size);
			} else {
				byte[] array3 = new byte[-num];
				cipher.ProcessBytes(array3);
				cipher.ProcessBytes(array2);
			}

			array2 = array[1].ToBytes();
			num = array2.Length - size;

			if (num >= 0) {
				cipher.ProcessBytes(array2, num, size);
			} else {
				byte[] array3 = new byte[-num];
				cipher.ProcessBytes(array3);
				cipher.ProcessBytes(array2);
			}
		}

		byte[] array4;

		try {
			// A failure while finishing is wrapped in MissingPropertyException. A bad checksum is
			// reported separately below as DataValidationException.
			array4 = cipher.FinishBytes();
		} catch (System.Exception ex) {
			throw new MissingPropertyException(StringTable.GetString2(1267754880), ex);
		}

		if (!this.HasValidChecksum(array4)) {
			throw new DataValidationException(StringTable.GetString2(1267754842));
		}

		return array4;
	}
}
