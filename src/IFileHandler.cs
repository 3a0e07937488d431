/*
 * Loads from an ImportSource, a stream or a path, optionally with a BiffVersion or a password;
 * stream and path loads and Check return a bool.
 */
using System;
using System.Collections;
using System.IO;

internal interface IFileHandler
{
    void Load(ImportSource source);
    void Reset();
    void Clear();
    bool Load(Stream stream);
    bool Load(Stream stream, BiffVersion version);
    bool Load(String path, BiffVersion version);
    bool Load(String path, String password);
    bool Check(Stream stream);
    bool Load(Stream stream, String password);
    void Finish();
}
