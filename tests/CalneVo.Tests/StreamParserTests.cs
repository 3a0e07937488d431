/*
 * Reads a BER-encoded SEQUENCE of indefinite length one child at a time and checks that explicit
 * and implicit context tags unwrap to the right inner values. GetChild hands the children out in
 * stream order, so these calls must stay in this order, and it returns null once the
 * end-of-contents octets close a constructed value.
 */
using Xunit;

public class StreamParserTests
{
    [Fact]
    public void BerStreamIsReadElementByElement()
    {
        // SEQUENCE (indefinite) { INTEGER 5, [0] EXPLICIT OCTET STRING AA, [1] IMPLICIT SEQUENCE { INTEGER 7 } }
        byte[] ber = { 0x30, 0x80, 0x02, 0x01, 0x05, 0xA0, 0x03, 0x04, 0x01, 0xAA, 0xA1, 0x03, 0x02, 0x01, 0x07, 0x00, 0x00 };
        var sequence = (IChildProvider)new SourceReader(ber).__n6776d609ad09e1c65cc6f2d5();
        Assert.Equal(5, ((CountValue)sequence.GetChild()).GetValue().xkv());

        var explicitTag = (ICounted)sequence.GetChild();
        Assert.Equal(0, explicitTag.GetCount());
        // The [0] tag is explicit, so its inner OCTET STRING keeps its own tag and is read with
        // true.
        Assert.Equal(new byte[] { 0xAA }, ((ByteSource)explicitTag.GetItem(0, true)).GetOctets());

        var implicitTag = (ICounted)sequence.GetChild();
        Assert.Equal(1, implicitTag.GetCount());
        // The [1] tag replaces the SEQUENCE's own tag, so the universal tag 16 is supplied with
        // false to read the body as a SEQUENCE.
        var inner = (IChildProvider)implicitTag.GetItem(16, false);
        Assert.Equal(7, ((CountValue)inner.GetChild()).GetValue().xkv());
        Assert.Null(inner.GetChild());
        Assert.Null(sequence.GetChild());

        var tagged = (ExternalRef)((ICounted)new SourceReader(new byte[] { 0xA0, 0x03, 0x04, 0x01, 0xAA }).__n6776d609ad09e1c65cc6f2d5()).GetStreamSource();
        Assert.True(tagged.IsExplicit());
        Assert.Equal(new byte[] { 0xAA }, ByteSource.GetInstance(tagged.GetObject()).GetOctets());
    }
}
