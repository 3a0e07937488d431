/*
 * Writes record sinks, byte arrays, serializable objects and values, booleans and dictionaries
 * through one overloaded Write method.
 */
using System.Collections;

internal interface IDataWriter
{
    void Write(IRecordSink sink);
    void Write(byte[] data);
    void Write(SerializableObject value);
    void Write(SerializableValue value);
    void Write(bool value);
    void Write(IDictionary values);
}
