/*
 * Contract with a Size query and an int-to-int Encode.
 */
using System;
using System.Collections;

internal interface ICodec
{
    int Size();
    int Encode(int value);
}
