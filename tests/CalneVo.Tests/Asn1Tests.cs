/*
 * Checks the DER encoder and parser against published encodings. Each test builds values, compares
 * their encoding written as spaced upper-case hex by Hex, parses the same bytes back with
 * Node2.FromBytes and checks the result equals the original, then checks that malformed input
 * throws.
 */
using System;
using Xunit;

public class Asn1Tests
{
    private static string Hex(byte[] bytes)
    {
        // BitConverter writes the bytes upper-case and joined by dashes, so replacing each dash
        // with a space gives the form the expected strings are written in.
        return BitConverter.ToString(bytes).Replace("-", " ");
    }

    private static byte[] Bytes(string hex)
    {
        // Splits on single spaces, so the input needs exactly one space between byte pairs and
        // none at either end, as Hex writes it.
        string[] parts = hex.Split(' ');
        var bytes = new byte[parts.Length];
        for (int i = 0; i < parts.Length; i++) bytes[i] = Convert.ToByte(parts[i], 16);
        return bytes;
    }

    [Fact]
    public void ObjectIdentifierEncodesAndParsesAsPublished()
    {
        // rsaEncryption (RFC 8017) and the X.690 example 2.100.3: the first two arcs share one
        // number, 40 * first + second, written in base 128.
        var rsa = new Expression2("1.2.840.113549.1.1.1");
        Assert.Equal("06 09 2A 86 48 86 F7 0D 01 01 01", Hex(rsa.GetEncoded()));
        Assert.Equal("06 03 81 34 03", Hex(new Expression2("2.100.3").GetEncoded()));

        var parsed = (Expression2)Node2.FromBytes(Bytes("06 09 2A 86 48 86 F7 0D 01 01 01"));
        Assert.Equal("1.2.840.113549.1.1.1", parsed.GetId());
        Assert.Equal(rsa, parsed);
        Assert.Equal("2.100.3", ((Expression2)Node2.FromBytes(Bytes("06 03 81 34 03"))).GetId());

        // The first value has a first arc above 2 and the second has an empty arc; both must throw
        // FormatException when constructed, not when encoded.
        Assert.Throws<FormatException>(() => new Expression2("3.1"));
        Assert.Throws<FormatException>(() => new Expression2("1.2..3"));
    }

    [Fact]
    public void SequenceEncodesAndParsesAsPublished()
    {
        // The AlgorithmIdentifier of rsaEncryption with NULL parameters, as in every RSA
        // SubjectPublicKeyInfo.
        var algorithm = new AlgorithmParameters(new Expression2("1.2.840.113549.1.1.1"), DescriptorDefaults.Empty2);
        const string der = "30 0D 06 09 2A 86 48 86 F7 0D 01 01 01 05 00";
        Assert.Equal(der, Hex(algorithm.GetEncoded()));

        var parsed = ArgumentList.GetInstance(Node2.FromBytes(Bytes(der)));
        Assert.Equal(2, parsed.GetCount());
        // Assert.Same requires the parser to give back the shared DescriptorDefaults.Empty2
        // instance, not a fresh equal object.
        Assert.Same(DescriptorDefaults.Empty2, parsed[1]);
        Assert.Equal(algorithm, AlgorithmParameters.GetInstance(parsed));

        // X.690 integers in the fewest two's complement bytes, a [0] explicit tag, and a length
        // over 127 in the long form.
        var seq = new NodeWrapper(new CountValue(128), new CountValue(-129), new Descriptor(0, new CellRefHandle(new byte[200])));
        byte[] encoded = seq.GetEncoded();
        // Substring(0, 53) keeps the first 18 bytes (18 · 3 − 1 characters), so the rest of the
        // 200 zero bytes are left out of the comparison.
        Assert.Equal("30 81 D6 02 02 00 80 02 02 FF 7F A0 81 CB 04 81 C8 00", Hex(encoded).Substring(0, 53));
        var back = (ArgumentList)Node2.FromBytes(encoded);
        Assert.Equal(seq, back);
        Assert.Equal("-129", ((CountValue)back[1]).GetValue().ToString());
        Assert.Equal(0, ((ExternalRef)back[2]).GetTagNo());
        // The same sequence followed by one extra zero byte must make FromBytes throw IOException
        // rather than ignore the trailing byte.
        Assert.Throws<System.IO.IOException>(() => Node2.FromBytes(Bytes("30 0D 06 09 2A 86 48 86 F7 0D 01 01 01 05 00 00")));
    }
}
