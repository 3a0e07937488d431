/// <summary>
/// A PKCS #10 CertificationRequestInfo (RFC 2986, 4.1): the version, the subject, its
/// SubjectPublicKeyInfo and, under an implicit [0], the attributes.
/// </summary>
internal sealed class ContextBinding : Expression
{
	/// <summary>
	/// Holds an identifier number, a name reference, a ContextRef and an optional attribute set,
	/// built either from these parts or from a parsed ArgumentList through Wrap. ToAsn1Object
	/// writes them back as a sequence in that order and adds the attributes, in an element tagged
	/// 0, only when they are present. A value read with three elements therefore encodes to three
	/// again.
	/// </summary>
	internal NameReference2 source;

	internal ContextRef context;

	internal Annotation key;

	/// <summary>
	/// Defaults to 0; only the ArgumentList constructor replaces it, with the first element.
	/// </summary>
	internal CountValue identifier = new CountValue(0);

	public ContextBinding(NameReference2 reference, ContextRef info, Annotation attribs)
	{
		source = reference;
		context = info;
		key = attribs;
		if (reference == null || identifier == null || context == null)
		{
			throw new System.ArgumentException(StringTable.GetString2(1267927906));
		}
	}

	private ContextBinding(ArgumentList args)
	{
		identifier = (CountValue)args[0];
		source = NameReference2.GetInstance(args[1]);
		context = ContextRef.zyk(args[2]);
		// A fourth element, when present, is read as the tagged attribute set; any elements after
		// it are not read.
		if (args.GetCount() > 3)
		{
			Descriptor descriptor = (Descriptor)args[3];
			key = Annotation.CreateSet(descriptor, false);
		}

		if (source == null || identifier == null || context == null)
		{
			throw new System.ArgumentException(StringTable.GetString2(1267927906));
		}
	}

	/// <summary>
	/// Returns an existing ContextBinding as is and parses an ArgumentList; any other type throws
	/// ArgumentException naming that type.
	/// </summary>
	public static ContextBinding Wrap(object value)
	{
		ContextBinding result;

		if (value is ContextBinding)
		{
			result = (ContextBinding)value;
		}
		else if (value is ArgumentList)
		{
			result = new ContextBinding((ArgumentList)value);
		}
		else
		{
			throw new System.ArgumentException(
				StringTable.GetString2(1267940969) + value.GetType().FullName,
				StringTable.GetString2(1267927832));
		}

		return result;
	}

	public CountValue GetIdentifier()
	{
		CountValue result = identifier;
		return result;
	}

	public NameReference2 GetSource()
	{
		NameReference2 result = source;
		return result;
	}

	public ContextRef GetContext()
	{
		ContextRef result = context;
		return result;
	}

	public Annotation GetKey()
	{
		Annotation result = key;
		return result;
	}

	public override Node2 ToAsn1Object()
	{
		NodeCollection2 qkf = new NodeCollection2(identifier, source, context);

		if (key != null)
		{
			qkf.Add(new Descriptor(false, 0, key));
		}
		Node2 result = new NodeWrapper(qkf);
		return result;
	}

}
