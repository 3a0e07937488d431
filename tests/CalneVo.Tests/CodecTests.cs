using System.IO;
using System.IO.Compression;
using System.Text;
using Xunit;

public class CodecTests
{
    private static byte[] Inflate(byte[] data, out long adler)
    {
        var z = new StreamBuffer { vwz = data, vxa = 0, vxb = data.Length };
        var inflater = new Inflater(z, true, 32768);
        var output = new MemoryStream();
        var buffer = new byte[700];
        int result;
        do
        {
            z.vxd = buffer;
            z.vxe = 0;
            z.vxf = buffer.Length;
            result = inflater.Decompress(z, 0);
            output.Write(buffer, 0, z.vxe);
        }
        while (result == 0 && (z.vxe > 0 || z.vxb > 0));
        Assert.Equal(1, result);
        adler = z.vxl;
        return output.ToArray();
    }

    [Fact]
    public void InflaterDecodesDeflateStreamsAndSumsAdler32()
    {
        // Adler-32 of "Wikipedia" is 0x11E60398 (the value RFC 1950's algorithm gives).
        var adler = new Adler32();
        adler.Write(Encoding.ASCII.GetBytes("Wikipedia"));
        Assert.Equal(0x11E60398L, adler.Value);

        // A dynamic-Huffman stream from the framework's compressor, long enough to wrap the
        // 700-byte output buffer many times and full of back references.
        var text = new StringBuilder();
        for (int i = 0; i < 400; i++) text.Append("line ").Append(i % 37).Append(" of the sample text\n");
        byte[] plain = Encoding.ASCII.GetBytes(text.ToString());
        var packed = new MemoryStream();
        using (var deflate = new DeflateStream(packed, CompressionMode.Compress, true)) deflate.Write(plain, 0, plain.Length);
        long sum;
        Assert.Equal(plain, Inflate(packed.ToArray(), out sum));
        adler.Reset();
        adler.Write(plain);
        Assert.Equal(adler.Value, sum);

        // A stored block (type 0) with a bad length complement is refused.
        var z = new StreamBuffer { vwz = new byte[] { 1, 3, 0, 0, 0, 65, 66, 67 }, vxb = 8, vxd = new byte[16], vxf = 16 };
        Assert.Equal(-3, new Inflater(z, null, 32768).Decompress(z, 0));
    }

    [Fact]
    public void DeflateEncoderBlocksInflateWithAnIndependentDecoder()
    {
        // Literals "abcab" then a match of 12 bytes at distance 3, and the same with a fixed-code
        // block: both must come back through the framework's decompressor.
        foreach (int repeat in new[] { 1, 40 })
        {
            var writer = new SizedBuffer();
            var encoder = new DeflateEncoder(writer);
            var expected = new StringBuilder();
            for (int i = 0; i < repeat; i++)
            {
                foreach (char c in "abcab") encoder.AddLiteral(c);
                encoder.AddMatch(3, 12);
                expected.Append("abcab").Append("cabcabcabcab");
            }
            encoder.WriteBlock(null, -1, 0, true);
            writer.xno();
            var unpacked = new MemoryStream();
            using (var inflate = new DeflateStream(new MemoryStream(writer.ToArray()), CompressionMode.Decompress)) inflate.CopyTo(unpacked);
            Assert.Equal(expected.ToString(), Encoding.ASCII.GetString(unpacked.ToArray()));
        }
    }

    [Fact]
    public void Group4CodecMatchesLibtiff()
    {
        // A 70-pixel-wide image of 6 rows (bars, a short run, all black, all white, scattered
        // runs, a pair), and its Group 4 strip as libtiff's tiffcp -c g4 writes it: the codec
        // must write the same bytes and read them back to the image.
        string[] rows =
        {
            "####......####......####......####......####......####......####......",
            "...............###....................................................",
            "######################################################################",
            "......................................................................",
            "...#..#......#.....#..#..#.#...#####.#....##.....##......#...#.###.##.",
            "...............................##.....................................",
        };
        var image = new byte[6 * 9];
        for (int y = 0; y < 6; y++)
            for (int x = 0; x < 70; x++)
                if (rows[y][x] == '#') image[y * 9 + x / 8] |= (byte)(0x80 >> (x % 8));
        string hex = "26ACF33CCF33CCF33CE22478444464D40F23BE0DCC22E8F2388BA2E88E8C191D1BCE67918447812888888" + "8C10888888C004004";
        var strip = new byte[hex.Length / 2];
        for (int i = 0; i < strip.Length; i++) strip[i] = System.Convert.ToByte(hex.Substring(2 * i, 2), 16);

        var reader = (ArchiveReader)System.Activator.CreateInstance(typeof(ArchiveReader), true);
        reader.Metadata = new EntryMetadata { ImageWidth = 70 };
        var codec = new InflateStream(reader, SourceStream.CCITTFAX4, "g4");
        Assert.True(codec.Init());
        codec.SetupDecode();
        codec.PreEncode(0);
        Assert.True(codec.EncodeRow(image, 0, image.Length, 0));
        Assert.True(codec.PostEncode());
        var written = new byte[reader.BufferLength];
        System.Array.Copy(reader.Buffer, written, written.Length);
        Assert.Equal(strip, written);

        reader.RawPosition = 0;
        codec.PreDecode(0);
        var decoded = new byte[image.Length];
        Assert.True(codec.DecodeRow(decoded, 0, decoded.Length, 0));
        Assert.Equal(image, decoded);
    }
}
