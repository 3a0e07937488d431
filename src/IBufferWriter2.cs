/*
 * Writer contract taking an int, a whole byte array or a byte range.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

internal interface IBufferWriter2
{
    void Write(int value);
    void Write(byte[] buffer);
    void Write(byte[] buffer, int offset, int count);
}
