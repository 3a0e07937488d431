using System.Collections.Generic;
using SautinSoft.Document;

/// <summary>
/// The properties of a document: the built-in ones (title, author, …) and custom ones by name.
/// </summary>
internal sealed class DocumentProperties
{
    private readonly Dictionary<BuiltInDocumentProperty, string> builtIn = new Dictionary<BuiltInDocumentProperty, string>();
    private readonly Dictionary<string, object> custom = new Dictionary<string, object>();

    /// <summary>
    /// Every built-in property starts empty, so reading one that was never set gives "".
    /// </summary>
    public DocumentProperties()
    {
        foreach (BuiltInDocumentProperty property in System.Enum.GetValues(typeof(BuiltInDocumentProperty)))
        {
            builtIn[property] = string.Empty;
        }
    }

    public Dictionary<BuiltInDocumentProperty, string> GetBuiltIn()
    {
        return builtIn;
    }

    public Dictionary<string, object> GetCustom()
    {
        return custom;
    }
}
