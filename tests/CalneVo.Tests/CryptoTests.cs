using System.Text;
using Xunit;

public class CryptoTests
{
    private static string Hex(byte[] bytes)
    {
        var text = new StringBuilder();
        foreach (byte b in bytes) text.Append(b.ToString("x2"));
        return text.ToString();
    }

    private static string Digest(IByteSink digest, string message)
    {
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
        Assert.Equal("cdf26213a150dc3ecb610f18f6b38b46", Digest(digest, ""));
        Assert.Equal("c14a12199c66e4ba84636b0f69144c77", Digest(digest, "abc"));
        Assert.Equal("a1aa0689d0fafa2ddc22e88b49133a06", Digest(digest, "abcdbcdecdefdefgefghfghighijhijkijkljklmklmnlmnomnopnopq"));
    }

    [Fact]
    public void BigNumberModPowRunsTheTextbookRsaExample()
    {
        // n = 61 · 53 = 3233, e = 17, d = 17^-1 mod 3120 = 2753: 65 encrypts to 2790 and back.
        BigNumber n = BigNumber.ValueOf(3233), e = BigNumber.ValueOf(17);
        BigNumber d = e.ModInverse(BigNumber.ValueOf(3120));
        Assert.Equal(BigNumber.ValueOf(2753), d);
        BigNumber c = BigNumber.ValueOf(65).ModPow(e, n);
        Assert.Equal(BigNumber.ValueOf(2790), c);
        Assert.Equal(BigNumber.ValueOf(65), c.ModPow(d, n));
        Assert.Equal(BigNumber.ValueOf(65), BigNumber.ValueOf(-3168).ModPow(e, n).ModPow(d, n));
        Assert.Throws<System.ArithmeticException>(() => BigNumber.ValueOf(6).ModInverse(BigNumber.ValueOf(3120)));
    }

    private static byte[] Bytes(string hex)
    {
        var bytes = new byte[hex.Length / 2];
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
        for (int i = 0; i < 32; i += 16) cbc.Compute(data, i, data, i);
        Assert.Equal("7649abac8119b246cee98e9b12e9197d5086cb9b507219ee95db113a917678b2", Hex(data));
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
        Assert.Equal(16, wrapped.Length);
        wrapper.Begin(false, kek);
        Assert.Equal("8ac4fff2c3e4ba2d1a9c", Hex(wrapper.TransformBack(wrapped, 0, wrapped.Length)));
        wrapped[5] ^= 1;
        Assert.ThrowsAny<System.Exception>(() => wrapper.TransformBack(wrapped, 0, wrapped.Length));
        Assert.Throws<PaddingException>(() => wrapper.TransformBack(wrapped, 0, 8));
    }

    [Fact]
    public void HmacRipemd128MatchesRfc2286()
    {
        var mac = new RecordCipher(new Ripemd128Digest());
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
        Assert.NotEqual(Hex(records.Protect(ImageBuffer.ApplicationData, data, 0, 8)), Hex(records.Protect(ImageBuffer.ApplicationData, data, 0, 8)));
    }
}
