/// <summary>
/// Three Process overloads: one takes parameters, one returns an IByteSink, one takes a byte range.
/// </summary>
internal interface IBufferProcessor
{
    void Process(ProcessorParameters parameters);
    IByteSink Process();
    int Process(byte[] buffer, int offset, int count);
}
