/*
 * Reads from a passed Stream into a buffer range, ahead into a range, or by name, each returning
 * an int.
 */
using System;
using System.Collections;
using System.IO;

internal interface IStreamReader
{
    int ReadInto(byte[] buffer, int offset, int count, Stream stream);
    int ReadAhead(byte[] buffer, int offset, int count, Stream stream);
    int ReadNamed(String name, Stream stream);
}
