/*
 * Plain public fields for author, title, keywords and revision, starting empty and at zero.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;

public sealed class DocumentInfo
{
    public string Author = string.Empty;

    public string Title = string.Empty;

    public List<string> Keywords = new List<string>();

    public int Revision = 0;

    public DocumentInfo()
    {
    }
}
