using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

internal struct StreamDecoder
{
    public short Id;
    public short Type;
    /// <summary>
    /// This is unsigned, so a length can never be negative.
    /// </summary>
    public uint Length;
}
