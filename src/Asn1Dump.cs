/*
 * Renders an ASN.1 tree as indented text for diagnostics. xsu converts the object, and Dump
 * recurses with four more spaces of indent at each nested level.
 */
using System.Text;

/// <summary>
/// Writes an ASN.1 object as indented text, one line per element, for diagnostics.
/// </summary>
internal static class Asn1Dump
{
	public static string xsu(Expression obj)
	{
		StringBuilder text = new StringBuilder();
		Dump(string.Empty, obj.ToAsn1Object(), text);
		return text.ToString();
	}

	private static void Dump(string indent, Node2 obj, StringBuilder text)
	{
		string inner = indent + "    ";
		if (obj is ArgumentList || obj is Annotation)
		{
			text.Append(indent).Append(obj is ArgumentList ? "Sequence" : "Set").Append(Platform.NewLine);
			// A null item is printed as DescriptorDefaults.Empty2 instead of being skipped.
			foreach (Expression item in (System.Collections.IEnumerable)obj)
			{
				Dump(inner, item == null ? DescriptorDefaults.Empty2 : item.ToAsn1Object(), text);
			}
		}
		else if (obj is ExternalRef)
		{
			ExternalRef tagged = (ExternalRef)obj;
			text.Append(indent).Append("Tagged [").Append(tagged.GetTagNo()).Append(']');
			// An explicit tag adds nothing after the bracket, and an implicit tag appends "
			// IMPLICIT ".
			text.Append(tagged.IsExplicit() ? string.Empty : " IMPLICIT ").Append(Platform.NewLine);
			Node2 value = tagged.GetObject();
			if (value == null)
			{
				text.Append(inner).Append("EMPTY").Append(Platform.NewLine);
			}
			else
			{
				Dump(inner, value, text);
			}
		}
		else
		{
			// When none of the type checks below match, the runtime type's name is kept.
			string name = obj.GetType().Name;
			if (obj is Expression2) name = "ObjectIdentifier";
			else if (obj is CountValue) name = "Integer";
			else if (obj is ByteSource) name = "OctetString";
			else if (obj is ByteBlock) name = "BitString";
			else if (obj is BooleanValue) name = "Boolean";
			else if (obj is ITextStore) name = "String";
			else if (obj is GeneralizedTimeValue || obj is UtcTimeValue) name = "Time";
			// The element's own ToString supplies the text inside the parentheses.
			text.Append(indent).Append(name).Append('(').Append(obj).Append(')').Append(Platform.NewLine);
		}
	}
}
