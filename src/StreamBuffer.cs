/// <summary>
/// The input and output buffers of a DEFLATE stream and their positions, shared by Inflater and
/// the Huffman decoder while they work: input vwz from vxa with vxb bytes left (vxc consumed in
/// all), output vxd from vxe with vxf bytes of room (vxg written in all); vxh holds the last error
/// message, vxl the running Adler-32 of the output, computed by vxm.
/// </summary>
internal sealed class StreamBuffer
{
    internal byte[] vwz;
    internal int vxa;
    internal int vxb;
    internal long vxc;
    internal byte[] vxd;
    internal int vxe;
    internal int vxf;
    internal long vxg;
    internal string vxh;
    internal long vxl;
    internal Adler32 vxm = new Adler32();
}
