using System;
using System.Collections;
using System.Text;

/// <summary>
/// An X.500 distinguished name: a sequence of relative names, each a set of attribute type and
/// value pairs. As text it reads like "CN=Jane Doe,O=Example,C=DE", with "+" joining the pairs of
/// one relative name.
/// </summary>
internal class NameReference2 : Expression
{
	private static readonly string[] Symbols =
	{
		"C", "2.5.4.6", "O", "2.5.4.10", "OU", "2.5.4.11", "T", "2.5.4.12", "CN", "2.5.4.3",
		"SERIALNUMBER", "2.5.4.5", "STREET", "2.5.4.9", "L", "2.5.4.7", "ST", "2.5.4.8",
		"SURNAME", "2.5.4.4", "GIVENNAME", "2.5.4.42", "INITIALS", "2.5.4.43", "GENERATION", "2.5.4.44",
		"POSTALCODE", "2.5.4.17", "DNQUALIFIER", "2.5.4.46", "PSEUDONYM", "2.5.4.65",
		"E", "1.2.840.113549.1.9.1", "DC", "0.9.2342.19200300.100.1.25", "UID", "0.9.2342.19200300.100.1.1",
	};

	private const string EmailOid = "1.2.840.113549.1.9.1";

	private readonly IList types = Platform.CreateArrayList();

	private readonly IList values = Platform.CreateArrayList();

	/// <summary>
	/// For each pair: whether it joins the relative name of the pair before it.
	/// </summary>
	private readonly IList added = Platform.CreateArrayList();

	private ArgumentList seq;

	protected NameReference2(ArgumentList seq)
	{
		this.seq = seq;
		foreach (Expression rdn in seq)
		{
			Annotation set = Annotation.CastToSet(rdn.ToAsn1Object());
			for (int i = 0; i < set.ElementCount(); i++)
			{
				ArgumentList pair = ArgumentList.GetInstance(set[i].ToAsn1Object());
				if (pair.GetCount() != 2)
				{
					throw new ArgumentException("badly sized pair");
				}
				types.Add(Expression2.GetInstance(pair[0].ToAsn1Object()));
				Node2 value = pair[1].ToAsn1Object();
				if (value is ColumnRef && !(value is AsciiText))
				{
					string text = ((ColumnRef)value).GetLabel();
					values.Add(text.StartsWith("#") ? "\\" + text : text);
				}
				else
				{
					values.Add("#" + Hex(value.GetEncoded()));
				}
				added.Add(i != 0);
			}
		}
	}

	/// <summary>
	/// Reads a name such as "CN=Jane Doe, O=Example\, Inc., C=DE". Types are the symbols above or
	/// dotted identifiers (with or without "OID."); a value may be quoted, escape a character with
	/// a backslash, or give its DER encoding as "#" and hex digits.
	/// </summary>
	public NameReference2(string dirName)
	{
		foreach (string rdn in Split(dirName, ','))
		{
			bool first = true;
			foreach (string pair in Split(rdn, '+'))
			{
				int eq = IndexOfUnescaped(pair, '=');
				if (eq < 0)
				{
					throw new ArgumentException("badly formatted directory string");
				}
				types.Add(DecodeType(pair.Substring(0, eq).Trim()));
				values.Add(Unescape(pair.Substring(eq + 1).Trim()));
				added.Add(!first);
				first = false;
			}
		}
	}

	public static NameReference2 GetInstance(object obj)
	{
		if (obj == null || obj is NameReference2)
		{
			return (NameReference2)obj;
		}
		return new NameReference2(ArgumentList.GetInstance(obj));
	}

	public static NameReference2 GetInstance(ExternalRef obj, bool explicitly)
	{
		return GetInstance(ArgumentList.GetInstance(obj, explicitly));
	}

	/// <summary>
	/// True when both names hold the same pairs in the same or in reversed order, values compared
	/// without case and with runs of spaces folded.
	/// </summary>
	public bool uby(NameReference2 other)
	{
		if (other == null)
		{
			return false;
		}
		if (other == this)
		{
			return true;
		}
		int count = types.Count;
		if (count != other.types.Count)
		{
			return false;
		}
		bool forward = true;
		bool reversed = true;
		for (int i = 0; i < count; i++)
		{
			forward &= SamePair(i, other, i);
			reversed &= SamePair(i, other, count - 1 - i);
		}
		return forward || reversed;
	}

	private bool SamePair(int mine, NameReference2 other, int theirs)
	{
		return types[mine].Equals(other.types[theirs])
			&& Canonicalize((string)values[mine]) == Canonicalize((string)other.values[theirs]);
	}

	public override Node2 ToAsn1Object()
	{
		if (seq == null)
		{
			NodeCollection2 rdns = new NodeCollection2();
			NodeCollection2 current = new NodeCollection2();
			for (int i = 0; i < types.Count; i++)
			{
				if (!(bool)added[i] && current.GetCount() > 0)
				{
					rdns.Add(new SetWrapper(current));
					current = new NodeCollection2();
				}
				Expression2 type = (Expression2)types[i];
				current.Add(new NodeWrapper(type, ValueFor(type, (string)values[i])));
			}
			if (current.GetCount() > 0)
			{
				rdns.Add(new SetWrapper(current));
			}
			seq = new NodeWrapper(rdns);
		}
		return seq;
	}

	public override string ToString()
	{
		StringBuilder text = new StringBuilder();
		for (int i = 0; i < types.Count; i++)
		{
			if (i > 0)
			{
				text.Append((bool)added[i] ? '+' : ',');
			}
			string type = ((Expression2)types[i]).GetId();
			for (int s = 0; s < Symbols.Length; s += 2)
			{
				if (Symbols[s + 1] == type)
				{
					type = Symbols[s];
					break;
				}
			}
			text.Append(type).Append('=').Append(Escape((string)values[i]));
		}
		return text.ToString();
	}

	/// <summary>
	/// E-mail addresses and domain components are IA5 strings, country codes and serial numbers
	/// printable strings, "#" and hex an encoded value, and anything else UTF-8.
	/// </summary>
	private static Node2 ValueFor(Expression2 type, string value)
	{
		if (value.StartsWith("#"))
		{
			string hex = value.Substring(1);
			byte[] bytes = new byte[hex.Length / 2];
			for (int i = 0; i < bytes.Length; i++)
			{
				bytes[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
			}
			return Node2.FromBytes(bytes);
		}
		if (value.StartsWith("\\#"))
		{
			value = value.Substring(1);
		}
		string id = type.GetId();
		if (id == EmailOid || id == "0.9.2342.19200300.100.1.25")
		{
			return new PlainName(value);
		}
		if (id == "2.5.4.6" || id == "2.5.4.5" || id == "2.5.4.46")
		{
			return new StringLiteral(value);
		}
		return new Utf8Name(value);
	}

	private static Expression2 DecodeType(string name)
	{
		if (name.StartsWith("OID.", StringComparison.OrdinalIgnoreCase))
		{
			return new Expression2(name.Substring(4));
		}
		if (name.Length > 0 && char.IsDigit(name[0]))
		{
			return new Expression2(name);
		}
		string upper = name.ToUpperInvariant();
		if (upper == "EMAILADDRESS")
		{
			upper = "E";
		}
		for (int s = 0; s < Symbols.Length; s += 2)
		{
			if (Symbols[s] == upper)
			{
				return new Expression2(Symbols[s + 1]);
			}
		}
		throw new ArgumentException("Unknown object id - " + name + " - passed to distinguished name");
	}

	/// <summary>
	/// Splits at each separator that is neither escaped nor inside quotes.
	/// </summary>
	private static IList Split(string text, char separator)
	{
		IList parts = Platform.CreateArrayList();
		int start = 0;
		bool quoted = false;
		for (int i = 0; i < text.Length; i++)
		{
			char ch = text[i];
			if (ch == '\\')
			{
				i++;
			}
			else if (ch == '"')
			{
				quoted = !quoted;
			}
			else if (ch == separator && !quoted)
			{
				parts.Add(text.Substring(start, i - start));
				start = i + 1;
			}
		}
		if (text.Trim().Length > 0)
		{
			parts.Add(text.Substring(start));
		}
		return parts;
	}

	private static int IndexOfUnescaped(string text, char target)
	{
		for (int i = 0; i < text.Length; i++)
		{
			if (text[i] == '\\')
			{
				i++;
			}
			else if (text[i] == target)
			{
				return i;
			}
		}
		return -1;
	}

	private static string Unescape(string value)
	{
		if (value.Length >= 2 && value[0] == '"' && value[value.Length - 1] == '"')
		{
			return value.Substring(1, value.Length - 2);
		}
		StringBuilder text = new StringBuilder();
		for (int i = 0; i < value.Length; i++)
		{
			if (value[i] == '\\' && i + 1 < value.Length)
			{
				// An escaped "#" stays escaped, so that it is not read as an encoding.
				if (value[i + 1] == '#' && text.Length == 0)
				{
					text.Append('\\');
				}
				i++;
			}
			text.Append(value[i]);
		}
		return text.ToString();
	}

	private static string Escape(string value)
	{
		StringBuilder text = new StringBuilder();
		foreach (char ch in value)
		{
			if (",\"+=<>;".IndexOf(ch) >= 0)
			{
				text.Append('\\');
			}
			text.Append(ch);
		}
		return text.ToString();
	}

	private static string Canonicalize(string value)
	{
		StringBuilder text = new StringBuilder();
		bool space = false;
		foreach (char ch in value.Trim().ToLowerInvariant())
		{
			if (char.IsWhiteSpace(ch))
			{
				space = true;
				continue;
			}
			if (space)
			{
				text.Append(' ');
				space = false;
			}
			text.Append(ch);
		}
		return text.ToString();
	}

	private static string Hex(byte[] bytes)
	{
		return BitConverter.ToString(bytes).Replace("-", "").ToLowerInvariant();
	}
}
