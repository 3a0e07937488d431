/*
 * Runs the cryptographic primitives against published vectors or known results: digests,
 * big-number arithmetic, AES, key wrapping, HMAC, elliptic-curve agreement, OpenPGP packets and
 * key rings, DH parameter generation, GCM and CCM, certificate holders and time-stamp info. Byte
 * values go in through Bytes and come out through Hex, both lower-case without separators, so
 * expected values are compared as strings. Several tests also flip one bit of a wrap, tag or
 * digest and check that the operation throws or returns false.
 */
using System.Text;
using Xunit;

public class CryptoTests
{
    private static string Hex(byte[] bytes)
    {
        // Writes each byte as two lower-case hex digits with no separators, the form the expected
        // vectors are written in.
        var text = new StringBuilder();
        foreach (byte b in bytes) text.Append(b.ToString("x2"));
        return text.ToString();
    }

    private static string Digest(IByteSink digest, string message)
    {
        // The message is turned into ASCII bytes and fed in one WriteRange call; the output buffer
        // is sized by the digest's own Capacity(), and Read fills it from offset 0.
        byte[] bytes = Encoding.ASCII.GetBytes(message);
        digest.WriteRange(bytes, 0, bytes.Length);
        var output = new byte[digest.Capacity()];
        digest.Read(output, 0);
        return Hex(output);
    }

    [Fact]
    public void Ripemd128MatchesThePublishedVectors()
    {
        // The vectors of the RIPEMD-128 reference page; Read resets, so one instance serves all.
        IByteSink digest = new Ripemd128Digest();
        // The same instance is reused for all three messages, so each Digest call must start from
        // a clean state for the later vectors to match.
        Assert.Equal("cdf26213a150dc3ecb610f18f6b38b46", Digest(digest, ""));
        Assert.Equal("c14a12199c66e4ba84636b0f69144c77", Digest(digest, "abc"));
        Assert.Equal("a1aa0689d0fafa2ddc22e88b49133a06", Digest(digest, "abcdbcdecdefdefgefghfghighijhijkijkljklmklmnlmnomnopnopq"));
    }

    [Fact]
    public void BigNumberModPowRunsTheTextbookRsaExample()
    {
        // n = 61 · 53 = 3233, e = 17, d = 17^-1 mod 3120 = 2753: 65 encrypts to 2790 and back.
        BigNumber n = BigNumber.ValueOf(3233), e = BigNumber.ValueOf(17);
        // 17 · 2753 = 46801 = 15 · 3120 + 1, so 2753 is the inverse of 17 modulo 3120 = 60 · 52.
        BigNumber d = e.ModInverse(BigNumber.ValueOf(3120));
        Assert.Equal(BigNumber.ValueOf(2753), d);
        BigNumber c = BigNumber.ValueOf(65).ModPow(e, n);
        Assert.Equal(BigNumber.ValueOf(2790), c);
        Assert.Equal(BigNumber.ValueOf(65), c.ModPow(d, n));
        // −3168 + 3233 = 65, so a negative base must be reduced into 0..n−1 before exponentiation
        // for the round trip to return 65.
        Assert.Equal(BigNumber.ValueOf(65), BigNumber.ValueOf(-3168).ModPow(e, n).ModPow(d, n));
        // 6 and 3120 share the factor 6, so no inverse exists and ModInverse has to throw
        // ArithmeticException.
        Assert.Throws<System.ArithmeticException>(() => BigNumber.ValueOf(6).ModInverse(BigNumber.ValueOf(3120)));
    }

    private static byte[] Bytes(string hex)
    {
        var bytes = new byte[hex.Length / 2];
        // Reads two hex digits per byte; an odd-length string drops its last digit because of the
        // integer division.
        for (int i = 0; i < bytes.Length; i++) bytes[i] = System.Convert.ToByte(hex.Substring(2 * i, 2), 16);
        return bytes;
    }

    [Fact]
    public void AesCbcMatchesFips197AndSp80038a()
    {
        // FIPS-197 C.1: one AES-128 block through the bare engine.
        var engine = new RawEngine();
        engine.Begin(true, new KeyMaterial(Bytes("000102030405060708090a0b0c0d0e0f")));
        var block = new byte[16];
        engine.Compute(Bytes("00112233445566778899aabbccddeeff"), 0, block, 0);
        Assert.Equal("69c4e0d86a7b0430d8cdb78070b4c55a", Hex(block));

        // SP 800-38A F.2.1 and F.2.2: CBC-AES128 over two blocks, then back.
        var cbc = new CipherAdapter(new RawEngine());
        var key = new ParametersWithIV(new KeyMaterial(Bytes("2b7e151628aed2a6abf7158809cf4f3c")), Bytes("000102030405060708090a0b0c0d0e0f"));
        byte[] plain = Bytes("6bc1bee22e409f96e93d7e117393172aae2d8a571e03ac9c9eb76fac45af8e51"), data = (byte[])plain.Clone();
        cbc.Begin(true, key);
        // Input and output are the same array at the same offset, so each 16-byte block is
        // encrypted in place; the loop covers the two blocks of the 32-byte message.
        for (int i = 0; i < 32; i += 16) cbc.Compute(data, i, data, i);
        Assert.Equal("7649abac8119b246cee98e9b12e9197d5086cb9b507219ee95db113a917678b2", Hex(data));
        // Begin is called again with the same key and IV for decryption, which must restart the
        // chain from the IV rather than from the last ciphertext block.
        cbc.Begin(false, key);
        for (int i = 0; i < 32; i += 16) cbc.Compute(data, i, data, i);
        Assert.Equal(Hex(plain), Hex(data));
    }

    [Fact]
    public void KeyWrapRoundTripsAndRejectsATamperedWrap()
    {
        // RFC 3211 wrap over CBC-DESede: length byte, check bytes, random pad, two passes.
        StreamCipher wrapper = new AuthenticatedCipher(new AltEngine());
        var kek = new ParametersWithIV(new KeyMaterial(Bytes("0123456789abcdeffedcba9876543210899aabbccddeeff0")), Bytes("0011223344556677"));
        wrapper.Begin(true, kek);
        byte[] wrapped = wrapper.Transform(Bytes("8ac4fff2c3e4ba2d1a9c"), 0, 10);
        // 10 key bytes plus the length byte and 3 check bytes make 14, padded up to the next
        // multiple of the 8-byte DESede block, so 16.
        Assert.Equal(16, wrapped.Length);
        wrapper.Begin(false, kek);
        Assert.Equal("8ac4fff2c3e4ba2d1a9c", Hex(wrapper.TransformBack(wrapped, 0, wrapped.Length)));
        wrapped[5] ^= 1;
        // A changed bit in the wrapped data may surface as a padding, length or check failure, so
        // any exception is accepted here.
        Assert.ThrowsAny<System.Exception>(() => wrapper.TransformBack(wrapped, 0, wrapped.Length));
        // Eight bytes is a single block, too short to hold a wrapped key, and has to be refused
        // with PaddingException.
        Assert.Throws<PaddingException>(() => wrapper.TransformBack(wrapped, 0, 8));

        // RFC 3394, 4.1: the AES key wrap of a 128-bit key under a 128-bit KEK, and back.
        StreamCipher aesWrap = new KeyWrapCipher(new RawEngine());
        var aesKek = new KeyMaterial(Bytes("000102030405060708090a0b0c0d0e0f"));
        aesWrap.Begin(true, aesKek);
        // The RFC 3394 wrap adds one 8-byte integrity block, so a 16-byte key becomes 24 bytes.
        wrapped = aesWrap.Transform(Bytes("00112233445566778899aabbccddeeff"), 0, 16);
        Assert.Equal("1fa68b0a8112b447aef34bd8fb5a7b829d3e862371d2cfe5", Hex(wrapped));
        aesWrap.Begin(false, aesKek);
        Assert.Equal("00112233445566778899aabbccddeeff", Hex(aesWrap.TransformBack(wrapped, 0, 24)));
        wrapped[0] ^= 1;
        // Flipping a bit of the first block breaks the integrity value recovered on unwrapping,
        // which must raise PaddingException.
        Assert.Throws<PaddingException>(() => aesWrap.TransformBack(wrapped, 0, 24));
    }

    [Fact]
    public void HmacRipemd128MatchesRfc2286()
    {
        var mac = new RecordCipher(new Ripemd128Digest());
        // Init is called again below with a new key before the second vector, so each Init has to
        // discard the earlier key and any buffered data.
        mac.Init(new KeyMaterial(Bytes("0b0b0b0b0b0b0b0b0b0b0b0b0b0b0b0b")));
        byte[] data = Encoding.ASCII.GetBytes("Hi There");
        mac.Update(data, 0, data.Length);
        Assert.Equal("fbf61f9492aa4bbf81c172e84e0734db", Hex(CryptoUtil.DoFinal(mac)));
        mac.Init(new KeyMaterial(Encoding.ASCII.GetBytes("Jefe")));
        data = Encoding.ASCII.GetBytes("what do ya want for nothing?");
        mac.Update(data, 0, data.Length);
        Assert.Equal("875f828862b6b334b427c55f9f7ff09b", Hex(CryptoUtil.DoFinal(mac)));

        // The record code covers a sequence number that rises per record, so a repeat differs.
        var records = new RecordProtector(new Ripemd128Digest(), data, 0, 4);
        // Both calls protect the same 8 bytes of the same record type, yet the outputs must differ
        // because each call covers the next sequence number.
        Assert.NotEqual(Hex(records.Protect(ImageBuffer.ApplicationData, data, 0, 8)), Hex(records.Protect(ImageBuffer.ApplicationData, data, 0, 8)));
    }

    private static BigNumber Num(string hex) => new BigNumber(1, Bytes(hex));

    [Fact]
    public void EcdhAndMqvAgree()
    {
        // RFC 5903, 8.1: ECDH on P-256 with the private values i and r; both reach x(g^ir).
        BigNumber p = Num("ffffffff00000001000000000000000000000000ffffffffffffffffffffffff");
        // The curve coefficient a is p − 3, and the last argument is b of P-256; the domain below
        // adds the base point and the group order.
        var curve = new PrimeCurve(p, p.Subtract(BigNumber.Three), Num("5ac635d8aa3a93e7b3ebbd55769886bc651d06b0cc53b0f63bce3c3e27d2604b"));
        var domain = new Section2(curve, curve.CreatePoint(Num("6b17d1f2e12c4247f8bce6e563a440f277037d812deb33a0f4a13945d898c296"),
            Num("4fe342e2fe1a7f9b8ee7eb4a7c0f9e162bce33576b315ececbb6406837bf51f5"), false), Num("ffffffff00000000ffffffffffffffffbce6faada7179e84f3b9cac2fc632551"));
        BigNumber i = Num("c88f01f510d9ac3f70a292daa2316de544e9aab8afe84049c62a9c57862d1433");
        BigNumber r = Num("c6ef9c5d78ae012a011164acb397ce2088685d8f06bf9be0b283ab46476bee53");
        // Both public values come from multiplying the base point by the private scalars; gi is
        // checked by its x-coordinate only and gr as a whole point.
        LayoutResult gi = domain.alpo().ApplyTo(i), gr = domain.alpo().ApplyTo(r);
        Assert.Equal("dad0b65394221cf9b051e1feca5787d098dfe637fc90b9ef945d0c3772581180", Hex(gi.GetFirstKey().__ndca2b2123f1f54afe0c7bf99().GetMagnitude()));
        Assert.Equal(curve.CreatePoint(Num("d12dfb5289c8d4f81208b70270398c342296970a0bccb74c736fc7554494bf63"),
            Num("56fbf3ca366cc23e8157854c13c58d6aac23f046ada30f8353e74f33039872ab"), false), gr);
        Component ecdh = new HmacSigner();
        ecdh.Attach(new Position(i, domain));
        // Each side attaches its own private key and evaluates against the other's public point;
        // both must reach the same shared value.
        Assert.Equal("d6840f6b42f6edafd13116e0e12565202fef8e9ece7dce03812464d04b9442de", Hex(ecdh.Evaluate(new Offset(gr, domain)).GetMagnitude()));
        ecdh.Attach(new Position(r, domain));
        Assert.Equal("d6840f6b42f6edafd13116e0e12565202fef8e9ece7dce03812464d04b9442de", Hex(ecdh.Evaluate(new Offset(gi, domain)).GetMagnitude()));

        // MQV: with static keys i, r and ephemeral keys 7, 11 both parties reach the same value.
        Offset Pub(BigNumber d) => new Offset(domain.alpo().ApplyTo(d), domain);
        BigNumber eu = BigNumber.ValueOf(7), ev = BigNumber.ValueOf(11);
        var u = new RowLayoutBuilder();
        // Party u is given its own ephemeral public key up front while v is not, so the agreement
        // must give the same result whether that key is passed in or derived.
        u.Attach(new LayoutContext(new Position(i, domain), new Position(eu, domain), Pub(eu)));
        var v = new RowLayoutBuilder();
        v.Attach(new LayoutContext(new Position(r, domain), new Position(ev, domain)));
        // Each side evaluates against the other's static and ephemeral public keys, so matching
        // values show both computations reach the same secret.
        Assert.Equal(u.Evaluate(new Bounds(Pub(r), Pub(ev))), v.Evaluate(new Bounds(Pub(i), Pub(eu))));
    }

    [Fact]
    public void PacketReaderReadsOldAndNewHeadersWithPartialLengths()
    {
        // A marker (old header: tag 10, one-byte length), then literal data (new header) whose body
        // comes in partial lengths of 4 and 8 bytes and a last length of 6.
        var reader = new PacketReader(Bytes("a803504750" + "cbe262016100" + "e300000068656c6c6f" + "0620776f726c64"));
        Assert.IsType<PgpMarker>(reader.ReadPacket());
        var literal = Assert.IsType<PgpLiteralData>(reader.ReadPacket());
        Assert.Equal("a", literal.GetFileName());
        Assert.Equal("hello world", new System.IO.StreamReader(literal.GetInputStream()).ReadToEnd());
        // After the last packet the reader must return null rather than throw.
        Assert.Null(reader.ReadPacket());
    }

    [Fact]
    public void SecretKeyRingReEncryptsUnderAPassphraseAndBack()
    {
        // A version 4 RSA secret key in clear (toy values, 16-bit checksum) and the user id "a".
        byte[] ring = Bytes("941b0400000000010008bb00020300" + "00076b00040b00051100040e00a9" + "b40161");
        var key = new KeyRing(ring);
        var random = new EncryptionContext();
        // The ring is re-encrypted from the empty passphrase to "secret" under AES-128, so its
        // bytes must change while the key id stays the same.
        byte[] locked = KeyRing.Encrypt(key, new char[0], "secret".ToCharArray(), CipherAlgorithm.Aes128, random).ToBytes();
        Assert.NotEqual(Hex(ring), Hex(locked));
        Assert.Equal(key.GetPrimaryPacket().GetKeyId(), new KeyRing(locked).GetPrimaryPacket().GetKeyId());
        KeyRing back = KeyRing.Encrypt(new KeyRing(locked), "secret".ToCharArray(), new char[0], CipherAlgorithm.Null, random);
        // Decrypting with "secret" and re-encrypting under the Null algorithm with an empty
        // passphrase must give back the original bytes exactly.
        Assert.Equal(Hex(ring), Hex(back.ToBytes()));
    }

    [Fact]
    public void DhParametersAreASafePrimeWithAGeneratorOfOrderQ()
    {
        var generator = new SegmentBuilder();
        generator.Initialize(32, 20, new EncryptionContext());
        ConfigSource group = generator.Build();
        BigNumber p = group.GetPrime(), q = group.GetSubgroupOrder();
        Assert.Equal(32, p.BitLength());
        // p = 2q + 1 means p is a safe prime once both are prime, and the generator raised to q
        // must be 1 modulo p.
        Assert.Equal(p, q.ShiftLeft(1).Add(BigNumber.One));
        Assert.Equal(BigNumber.One, group.GetGenerator().ModPow(q, p));
        ulong n = (uint)p.xkv();
        // p has 32 bits, so it fits in a uint; since p = 2q + 1 is odd, trial division by odd d up
        // to √p checks it has no other factor.
        for (ulong d = 3; d * d <= n; d += 2) Assert.NotEqual(0UL, n % d);
    }

    [Fact]
    public void GcmDecryptsTheSpecVectorsAndRejectsATamperedTag()
    {
        // Test cases 4 (96-bit IV) and 6 (60-byte IV, so J0 comes from GHASH) of the GCM specification.
        byte[] key = Bytes("feffe9928665731c6d6a8f9467308308"), aad = Bytes("feedfacedeadbeeffeedfacedeadbeefabaddad2");
        byte[] iv6 = Bytes("9313225df88406e555909c5aff5269aa6a7a9538534f7da1e4c303d2a318a728c3c0c95156809539fcf0e2429a6b525416aedbf5a0de6a57a637b39b");
        const string plain = "d9313225f88406e5a55909c5aff5269a86a7a9531534f7da2e4c303d8a318a721c3c0c95956809532fcf0e2449a6b525b16aedf5aa0de657ba637b39";
        var gcm = new GcmCipher(new RawEngine());
        // The last argument is the tag length in bytes; input is the ciphertext followed by its
        // 16-byte tag.
        Assert.Equal(plain, Hex(gcm.Decrypt(key, Bytes("cafebabefacedbaddecaf888"), aad, Bytes("42831ec2217774244b7221b784d0d49ce3aa212f2c02a4e035c17e2329aca12e21d514b25466931c7d8f6a5aac84aa051ba30b396a0aac973d58e0915bc94fbc3221a5db94fae95ae7121a47"), 16)));
        byte[] input = Bytes("8ce24998625615b603a033aca13fb894be9112a5c3a211a8ba262a3cca7e2ca701e4a9a4fba43c90ccdcb281d48c7c6fd62875d2aca417034c34aee5619cc5aefffe0bfa462af43c1699d050");
        Assert.Equal(plain, Hex(gcm.Decrypt(key, iv6, aad, input, 16)));
        input[input.Length - 1] ^= 1;
        // Flipping a bit of the last byte changes the tag, so decryption must fail with
        // PaddingException instead of returning plaintext.
        Assert.Throws<PaddingException>(() => gcm.Decrypt(key, iv6, aad, input, 16));
    }

    [Fact]
    public void CcmDecryptsTheSp80038cExamplesAndRejectsATamperedTag()
    {
        // Examples 1 and 3 of SP 800-38C, appendix C (example 3: 12-byte nonce, two payload blocks).
        byte[] key = Bytes("404142434445464748494a4b4c4d4e4f"), nonce = Bytes("101112131415161718191a1b"), aad = Bytes("000102030405060708090a0b0c0d0e0f10111213");
        var ccm = new CcmCipher(new RawEngine());
        // Example 1 uses a 4-byte tag, so the 8 input bytes hold 4 bytes of ciphertext and 4 of
        // tag.
        Assert.Equal("20212223", Hex(ccm.Decrypt(key, Bytes("10111213141516"), Bytes("0001020304050607"), Bytes("7162015b4dac255d"), 4)));
        byte[] input = Bytes("e3b201a9f5b71a7a9b1ceaeccd97e70b6176aad9a4428aa5484392fbc1b09951");
        Assert.Equal("202122232425262728292a2b2c2d2e2f3031323334353637", Hex(ccm.Decrypt(key, nonce, aad, input, 8)));
        input[0] ^= 1;
        // Flipping a bit of the first ciphertext byte changes the recovered payload, so its tag no
        // longer matches and PaddingException follows.
        Assert.Throws<PaddingException>(() => ccm.Decrypt(key, nonce, aad, input, 8));
    }

    [Fact]
    public void HolderWithADigestMatchesTheCertificateItWasTakenFrom()
    {
        // A v1 certificate (serial 1, issuer and subject CN=a) and holders of the SHA-1 digest of
        // its whole encoding (kind 1), as taken and with one bit changed.
        var algorithm = new AlgorithmParameters("1.2.840.113549.1.1.5");
        var name = new NameReference2("CN=a");
        var time = new UtcTimeValue(new System.DateTime(2024, 1, 1, 0, 0, 0, System.DateTimeKind.Utc));
        var key = new NodeWrapper(new AlgorithmParameters("1.2.840.113549.1.1.1"), new ByteBlock(new byte[] { 0 }));
        // The to-be-signed part holds serial 1, the signature algorithm, issuer, a validity pair
        // with both times equal, the subject and the key info; there is no version field.
        var tbs = new NodeWrapper(new CountValue(1), algorithm, name, new NodeWrapper(time, time), name, key);
        var certificate = new X509Certificate(new NodeWrapper(tbs, algorithm, new ByteBlock(new byte[] { 0 })).GetEncoded());
        byte[] digest = DigestUtilities.prl("SHA1", certificate.__nb350063410ec169665f944ff());
        // Kind 1 with the SHA-1 identifier makes the holder compare the digest against the
        // certificate's encoding; it must match as taken and fail after one bit is flipped.
        Assert.True(new CertificateHolder(1, "1.3.14.3.2.26", null, digest).IsSameAs(certificate));
        digest[0] ^= 1;
        Assert.False(new CertificateHolder(1, "1.3.14.3.2.26", null, digest).IsSameAs(certificate));
    }

    [Fact]
    public void TstInfoRoundTripsThroughDer()
    {
        // RFC 3161, 2.4.2: accuracy with micros under an implicit [1], the TSA name under an explicit
        // [0], ordering written only when true; millis and micros must lie in 1..999.
        var imprint = new SignedBlob(new AlgorithmParameters("2.16.840.1.101.3.4.2.1"), new byte[32]);
        var time = new GeneralizedTimeValue(new System.DateTime(2024, 1, 2, 3, 4, 5, System.DateTimeKind.Utc));
        byte[] der = new TstInfo(new Expression2("1.2.3.4"), imprint, new CountValue(42), time, new TimeStampAccuracy(new CountValue(1), null, new CountValue(5)), BooleanValue.abhn(true), new CountValue(7), new Element3(6, new PlainName("http://tsa")), null).ttx();
        // Parsing the encoding and writing it again must give the same bytes, so every optional
        // field survives the round trip.
        Assert.Equal(Hex(der), Hex(TstInfo.GetInstance(Node2.FromBytes(der)).ttx()));
        Assert.Contains("30060201018101050101ff020107a00c860a687474703a2f2f747361", Hex(der));
        // An ordering of false must be left out, so its encoding equals the one with ordering
        // absent.
        Assert.Equal(Hex(new TstInfo(new Expression2("1.2.3.4"), imprint, new CountValue(42), time, null, null, null, null, null).ttx()),
            Hex(new TstInfo(new Expression2("1.2.3.4"), imprint, new CountValue(42), time, null, BooleanValue.abhn(false), null, null, null).ttx()));
        // Millis has to lie in 1..999, so 1000 is refused with ArgumentException when the accuracy
        // is constructed.
        Assert.Throws<System.ArgumentException>(() => new TimeStampAccuracy(null, new CountValue(1000), null));
    }
}
