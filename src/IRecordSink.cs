using System;
using System.Collections;
using System.IO;

internal interface IRecordSink
{
    void Store(Object record);

    /// <summary>
    /// The connection's random source.
    /// </summary>
    EncryptionContext GetContext();

    /// <summary>
    /// The connection's security parameters.
    /// </summary>
    Scope GetScope();
}
