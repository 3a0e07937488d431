using System.Collections.Generic;
using SautinSoft.Document;

/// <summary>
/// The properties of a document: the built-in ones (title, author, …) and custom ones by name.
/// </summary>
internal sealed class DocumentProperties
{
    private readonly Dictionary<BuiltInDocumentProperty, string> builtIn = new Dictionary<BuiltInDocumentProperty, string>();
    private readonly Dictionary<string, object> custom = new Dictionary<string, object>();

    public Dictionary<BuiltInDocumentProperty, string> GetBuiltIn()
    {
        return builtIn;
    }

    public Dictionary<string, object> GetCustom()
    {
        return custom;
    }
}
