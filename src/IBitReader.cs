/*
 * Disposable contract with position-addressed reads, a Length and cache clearing.
 */
using System;
using System.Collections;
using System.IO;

internal interface IBitReader : IDisposable
{
    int ReadBits(long position);
    int ReadBitsInto(long position, byte[] buffer, int offset, int count);
    long Length { get; }
    void ClearCache();
}
