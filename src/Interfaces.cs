using System;
using System.Collections;

internal interface IDocumentVisitor
{
    void Visit(Credential credential);
    ISigner Translate(ElementNode2 element);
}
/// <summary>
/// Codec contract with a size query and a per-value encode step that returns an int.
/// </summary>
internal interface ICodec
{
    int Size();
    int Encode(int value);
}
/// <summary>
/// Combines a codec with the value-writing calls, so one object both encodes and writes.
/// </summary>
internal interface IStreamCodec : ICodec, IValueWriter
{
    int Available();
    void Write(int value);
    void WriteBlock(byte[] buffer, int offset, int count);
    void WriteByte(byte value);
}
internal interface IValueWriter
{
    void Append(int value);
    void SetOrder(int order);
    void SetFlags(int flags);
    void AppendLong(long value);
    void AppendFloat(float value);
    void AppendDouble(double value);
    void AppendDefault();
}
internal interface IDataProvider
{
    DataSource2 GetSource();
}
