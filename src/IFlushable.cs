/*
 * Declares a single parameterless Flush operation with no result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

internal interface IFlushable
{
    void Flush();
}
