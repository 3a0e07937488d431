/// <summary>
/// An X.509 object with extensions: the identifiers of its critical and non-critical extensions,
/// and the value of one extension by its identifier (null where absent).
/// </summary>
internal interface IRangeProvider
{
    ISequenceCollection GetDefaultRange();
    ISequenceCollection GetRanges();
    ByteSource FindRange(string name);
    ByteSource FindRange(Expression2 expression);
}
