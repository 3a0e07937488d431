/*
 * Holds a fixed array of names, built from a single name or from each item of a parsed sequence.
 * GetInstance reuses an existing instance or parses anything else, ToAsn1Object wraps the same
 * array, and ToString prints one indented name per line.
 */
using System;
using System.Text;

/// <summary>
/// X.509 GeneralNames: a sequence of one or more GeneralName.
/// </summary>
internal class Literal : Expression
{
	private readonly Element3[] names;

	public Literal(Element3 name)
	{
		names = new Element3[] { name };
	}

	private Literal(ArgumentList seq)
	{
		names = new Element3[seq.GetCount()];
		for (int i = 0; i != names.Length; i++)
		{
			names[i] = Element3.fgw(seq[i]);
		}
	}

	public static Literal GetInstance(object obj)
	{
		// A null argument gives null, and an existing instance is returned as it is rather than
		// copied.
		if (obj == null || obj is Literal)
		{
			return (Literal)obj;
		}
		return new Literal(ArgumentList.GetInstance(obj));
	}

	public static Literal GetInstance(ExternalRef obj, bool explicitly)
	{
		return GetInstance(ArgumentList.GetInstance(obj, explicitly));
	}

	/// <summary>
	/// A copy of the names.
	/// </summary>
	public Element3[] GetNames()
	{
		// Array.Clone copies only the array, so callers cannot change the held array but still
		// share the name objects.
		return (Element3[])names.Clone();
	}

	public override Node2 ToAsn1Object()
	{
		return new NodeWrapper(names);
	}

	public override string ToString()
	{
		StringBuilder text = new StringBuilder("GeneralNames:").Append(Platform.NewLine);
		foreach (Element3 name in names)
		{
			text.Append("    ").Append(name).Append(Platform.NewLine);
		}
		return text.ToString();
	}
}
