using System;
using System.Collections;
using System.IO;

internal interface IRecordSink
{
    void Store(Object record);
}
