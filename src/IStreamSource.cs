/*
 * Provides a Stream through a single Open method.
 */
using System;
using System.Collections;
using System.IO;

internal interface IStreamSource
{
    Stream Open();
}
