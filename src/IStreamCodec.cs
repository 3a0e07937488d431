/*
 * Adds Available plus int, block and single-byte writes to ICodec and IValueWriter.
 */
using System;
using System.Collections;

internal interface IStreamCodec : ICodec, IValueWriter
{
    int Available();
    void Write(int value);
    void WriteBlock(byte[] buffer, int offset, int count);
    void WriteByte(byte value);
}
