using System;
using System.IO;

/// <summary>
/// The base of the tests that convert files: each test has a folder of its own for its sources
/// and what the converter writes, deleted after it.
/// </summary>
public abstract class ConversionTests : IDisposable
{
    protected readonly string folder = Path.Combine(Path.GetTempPath(), "calnevo-" + Guid.NewGuid().ToString("N"));

    protected ConversionTests()
    {
        Directory.CreateDirectory(folder);
    }

    public void Dispose()
    {
        Directory.Delete(folder, true);
    }
}
