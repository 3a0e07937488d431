using System.Collections;
using System.Text;

/// <summary>
/// Writes a list as text: its items in brackets, separated by a comma and a space.
/// </summary>
internal static class TextFormatter
{
	public static string Format(IEnumerable items)
	{
		StringBuilder text = new StringBuilder("[");
		bool first = true;
		foreach (object item in items)
		{
			if (!first)
			{
				text.Append(", ");
			}
			text.Append(item == null ? "null" : item.ToString());
			first = false;
		}
		return text.Append(']').ToString();
	}
}
