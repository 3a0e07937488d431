using System;
using System.IO;
using System.Numerics;
using System.Text;

/// <summary>
/// An ASN.1 object identifier: dotted decimal arcs such as 1.2.840.113549.1.1.1. The first arc is
/// 0, 1 or 2, and the first two arcs share one encoded number, 40 * first + second.
/// </summary>
internal class Expression2 : Node2
{
	private readonly string identifier;

	public Expression2(string identifier)
	{
		if (identifier == null)
		{
			throw new ArgumentNullException("identifier");
		}
		if (!IsValidIdentifier(identifier))
		{
			throw new FormatException("string " + identifier + " not an OID");
		}
		this.identifier = identifier;
	}

	/// <summary>
	/// From the contents octets of a DER encoding: base-128 numbers, high bit set on all bytes of a
	/// number but its last.
	/// </summary>
	internal Expression2(byte[] contents)
	{
		StringBuilder text = new StringBuilder();
		BigInteger value = BigInteger.Zero;
		bool first = true;
		for (int i = 0; i != contents.Length; i++)
		{
			int b = contents[i];
			value = (value << 7) | (b & 0x7F);
			if ((b & 0x80) == 0)
			{
				if (first)
				{
					int arc = value < 40 ? 0 : value < 80 ? 1 : 2;
					text.Append(arc).Append('.').Append(value - 40 * arc);
					first = false;
				}
				else
				{
					text.Append('.').Append(value);
				}
				value = BigInteger.Zero;
			}
		}
		if (first || value != BigInteger.Zero)
		{
			throw new IOException("malformed object identifier encoding");
		}
		identifier = text.ToString();
	}

	public static Expression2 GetInstance(object obj)
	{
		if (obj == null || obj is Expression2)
		{
			return (Expression2)obj;
		}
		throw new ArgumentException("illegal object in GetInstance: " + obj.GetType().Name, "obj");
	}

	public static Expression2 GetInstance(ExternalRef obj, bool explicitly)
	{
		return GetInstance(obj.GetObject());
	}

	public string GetId()
	{
		return identifier;
	}

	public override string ToString()
	{
		return identifier;
	}

	internal override void EncodeTo(CipherState output)
	{
		MemoryStream body = new MemoryStream();
		string[] arcs = identifier.Split('.');
		WriteArc(body, 40 * BigInteger.Parse(arcs[0]) + BigInteger.Parse(arcs[1]));
		for (int i = 2; i < arcs.Length; i++)
		{
			WriteArc(body, BigInteger.Parse(arcs[i]));
		}
		output.WriteBlob(6, body.ToArray());
	}

	private static void WriteArc(Stream body, BigInteger value)
	{
		// Seven bits a byte, most significant first; zero is the single byte 0.
		int count = 1;
		for (BigInteger rest = value >> 7; rest > 0; rest >>= 7)
		{
			count++;
		}
		for (int i = count - 1; i >= 0; i--)
		{
			int digit = (int)((value >> (7 * i)) & 0x7F);
			body.WriteByte((byte)(i > 0 ? digit | 0x80 : digit));
		}
	}

	protected override bool ContentEquals(Node2 other)
	{
		Expression2 that = other as Expression2;
		return that != null && identifier.Equals(that.identifier);
	}

	protected override int ComputeHashCode()
	{
		return identifier.GetHashCode();
	}

	/// <summary>
	/// The first arc is 0, 1 or 2; then one or more numbers, each after a single dot.
	/// </summary>
	private static bool IsValidIdentifier(string identifier)
	{
		if (identifier.Length < 3 || identifier[1] != '.' || identifier[0] < '0' || identifier[0] > '2')
		{
			return false;
		}
		bool digitSeen = false;
		for (int i = identifier.Length - 1; i >= 2; i--)
		{
			char ch = identifier[i];
			if (ch >= '0' && ch <= '9')
			{
				digitSeen = true;
			}
			else if (ch == '.' && digitSeen)
			{
				digitSeen = false;
			}
			else
			{
				return false;
			}
		}
		return digitSeen;
	}
}
