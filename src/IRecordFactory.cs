/// <summary>
/// Makes the record cipher of a TLS connection for the cipher and MAC algorithms it agreed on.
/// </summary>
internal interface IRecordFactory
{
    IImageTransform CreateRecord(IRecordSink sink, CipherId cipher, ModeId mode);
}
