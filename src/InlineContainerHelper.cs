using System.Collections.Generic;
using System.Text;

/// <summary>
/// The plain text of inlines that hold other inlines (hyperlinks, fields).
/// </summary>
internal static class InlineContainerHelper
{

    /// <summary>
    /// The text of the runs and special characters among the inlines, depth first.
    /// </summary>
    internal static string GetText(IEnumerable<ContainerNode2> inlines)
    {
        StringBuilder text = new StringBuilder();
        foreach (ContainerNode2 inline in inlines)
        {
            if (inline is Area)
                text.Append(((Area)inline).GetText());
            else if (inline is Comment)
                text.Append(((Comment)inline).GetText());
            else if (inline is ElementWrapper)
                text.Append(GetText(((ElementWrapper)inline).GetResult()));
        }
        return text.ToString();
    }
}
