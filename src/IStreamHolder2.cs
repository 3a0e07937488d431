/// <summary>
/// Takes a SourceDescriptor and returns a SourceHandle through two overloads named Source.
/// </summary>
internal interface IStreamHolder2
{
    void Source(SourceDescriptor descriptor);
    SourceHandle Source();
}
