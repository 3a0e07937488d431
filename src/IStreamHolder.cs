/*
 * Gets and sets a Stream, and returns a separate Object through GetStreamObject.
 */
using System;
using System.Collections;
using System.IO;

internal interface IStreamHolder
{
    Stream GetStream();
    void SetStream(Stream stream);
    Object GetStreamObject();
}
