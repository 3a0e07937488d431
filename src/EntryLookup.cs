internal sealed class EntryLookup
{
	private readonly System.Collections.IDictionary entries;

	[System.Obsolete]
	public EntryLookup(System.Collections.Hashtable table) : this((System.Collections.IDictionary)table)
	{
	}

	public EntryLookup(System.Collections.IDictionary dictionary)
	{
		entries = Platform.aeva(dictionary);
	}

	public EntryLookup(NodeCollection2 collection)
	{
		entries = Platform.alzi(collection.GetCount());

		foreach (Expression v in collection)
		{
			var entry = X509Attribute.aamv(v);
			AddEntry(entry);
		}
	}

	public EntryLookup(Annotation annotation)
	{
		entries = Platform.alzi(annotation.ElementCount());

		for (int i = 0; i != annotation.ElementCount(); i++)
		{
			var entry = X509Attribute.aamv(annotation[i]);
			AddEntry(entry);
		}
	}

	/// <summary>
	/// The first entry for a key is stored bare. A second turns the slot into a list, in insertion
	/// order, so readers must handle both shapes.
	/// </summary>
	private void AddEntry(X509Attribute entry)
	{
		Expression2 key = entry.aamv();
		var el = entries[key];
		if (el == null)
		{
			entries[key] = entry;
		}
		else
		{
			System.Collections.IList list;

			if (el is X509Attribute)
			{
				list = Platform.CreateArrayList();
				list.Add(el);
				list.Add(entry);
			}
			else
			{
				list = (System.Collections.IList)el;
				list.Add(entry);
			}
			entries[key] = list;
		}
	}

	[System.Runtime.CompilerServices.IndexerName("agza")]
	public X509Attribute this[Expression2 key]
	{
		get
		{
			// With duplicates, the first one added wins. A null slot casts to null.
			var el = entries[key];

			X509Attribute entry;

			if (el is System.Collections.IList)
			{
				entry = (X509Attribute)((System.Collections.IList)el)[0];
			}
			else
			{
				entry = (X509Attribute)el;
			}

			return entry;
		}
	}

	public X509Attribute GetFirst(Expression2 key)
	{
		X509Attribute entry = this[key];
		return entry;
	}

	/// <summary>
	/// A missing key gives an empty collection, not null.
	/// </summary>
	public NodeCollection2 GetValues(Expression2 key)
	{
		NodeCollection2 result = new NodeCollection2();

		var el = entries[key];

		if (el is System.Collections.IList)
		{
			foreach (X509Attribute entry in (System.Collections.IList)el)
			{
				result.Add(entry);
			}
		}
		else if (el != null)
		{
			result.Add((X509Attribute)el);
		}
		return result;
	}

	public System.Collections.IDictionary AsDictionary()
	{
		System.Collections.IDictionary result = Platform.aeva(entries);

		return result;
	}

	public System.Collections.Hashtable ToHashtable()
	{
		System.Collections.Hashtable result = new System.Collections.Hashtable(entries);
		return result;
	}

	public NodeCollection2 AllValues()
	{
		NodeCollection2 result = new NodeCollection2();

		foreach (object value in entries.Values)
		{
			if (value is System.Collections.IList)
			{
				foreach (object item in ((System.Collections.IList)value))
				{
					result.Add(X509Attribute.aamv(item));
				}
			}
			else
			{
				result.Add(X509Attribute.aamv(value));
			}
		}

		return result;
	}

	/// <summary>
	/// Both this and Without build on what Platform.aeva makes of the current map, and AddEntry
	/// keeps the bare-or-list layout.
	/// </summary>
	public EntryLookup WithEntry(Expression2 key, Expression value)
	{
		EntryLookup copy = new EntryLookup(entries);
		copy.AddEntry(new X509Attribute(key, new SetWrapper(value)));
		return copy;
	}

	/// <summary>
	/// Removes every entry under the key, duplicates included.
	/// </summary>
	public EntryLookup Without(Expression2 key)
	{
		EntryLookup copy = new EntryLookup(entries);
		copy.entries.Remove(key);
		return copy;
	}
}
