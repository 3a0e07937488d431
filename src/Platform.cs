using System;
using System.Collections;

/// <summary>
/// Makes the lists and tables that the cryptographic classes use, and gives the line end.
/// </summary>
internal static class Platform
{
	public static readonly string NewLine = Environment.NewLine;

	public static IList CreateArrayList()
	{
		return new ArrayList();
	}

	public static IList CreateArrayList(int capacity)
	{
		return new ArrayList(capacity);
	}

	public static IList CreateArrayList(ICollection collection)
	{
		return new ArrayList(collection);
	}

	public static IDictionary alzg()
	{
		return new Hashtable();
	}

	public static IDictionary alzi(int capacity)
	{
		return new Hashtable(capacity);
	}

	public static IDictionary aeva(IDictionary dictionary)
	{
		return new Hashtable(dictionary);
	}
}
