using System;

/// <summary>
/// The fax codec's field handlers: FAXMODE sets the current fax codec's mode; other tags go to
/// the handlers the codec was installed in front of.
/// </summary>
internal sealed class ByteBuffer : BitReader2
{
    internal BitReader2 Parent;

    public override bool SetField(ArchiveReader reader, FaxConstants tag, object[] value)
    {
        InflateStream codec = reader.Table as InflateStream;
        if (codec != null && tag == FaxConstants.FAXMODE)
        {
            codec.Input = (ResourceHandle)Convert.ToInt32(value[0]);
            return true;
        }
        return Parent != null && Parent.SetField(reader, tag, value);
    }
}
