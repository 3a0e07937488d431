/*
 * Sets a ResetMode format and validates a three-level jagged byte array, returning a bool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

internal interface IFormatSink
{
    void SetFormat(ResetMode format);
    bool Validate(byte[][][] data);
}
