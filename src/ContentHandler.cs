/*
 * Holds an enabled flag, true on creation, for handlers whose subclasses supply a reader through
 * CreateReader.
 */
using System.IO;

internal abstract partial class ContentHandler
{
    private bool enabled;

    internal abstract DocumentReaderBase CreateReader();

    protected ContentHandler()
    {
        enabled = true;
    }

    public bool GetEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }
}
