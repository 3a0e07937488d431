/// <summary>
/// Holds up to three optional parts (a name, a label and a ColumnSpec), each null when absent, and
/// converts between them and an argument list. FromObject passes a TaggedName or null straight
/// through and reads an ArgumentList by position: the first argument may be any of the three kinds,
/// the second a label or column, the third only a column, and anything else throws
/// ArgumentException. ToAsn1Object writes the present parts back in the same name, label, column
/// order.
/// </summary>
sealed class TaggedName : Expression
{
	/// <summary>
	/// Built once at type load; when PartTenth is null the null-conditional adds nothing before the
	/// looked-up string.
	/// </summary>
	public static readonly Expression2 BaseName=new Expression2(ProductInfo.PartTenth?.ToString() + StringTable.GetString2(1267937869));

	private Expression2 name;
	private string label;
	private ColumnSpec descriptor;

	private TaggedName(ArgumentList arguments)
	{
		// More than three arguments are rejected first, with the count appended to the message.
		if(arguments.GetCount() > 3)
			throw new System.ArgumentException(StringTable.GetString2(1267941224) + arguments.GetCount().ToString());
		System.Collections.IEnumerator enumerator = arguments.GetEnumerator();
		if(enumerator.MoveNext()) 
		{
			//first argument is either the name, the label or the column
			Expression first = (Expression)enumerator.Current;
			if(first is Expression2 expression)
				this.name = expression;
			else if(first is PlainName)
				this.label = PlainName.ygp(first).GetLabel();
			else if(first is ColumnRef)
				this.descriptor = ColumnSpec.Wrap(first);
			else
				throw new System.ArgumentException(StringTable.GetString2(1267928225) + first.GetType().Name);
		}
		if(enumerator.MoveNext())
		{
			Expression second = (Expression)enumerator.Current;
			if(second is PlainName)
				this.label = PlainName.ygp(second).GetLabel();
			else if(second is ColumnRef)
				this.descriptor = ColumnSpec.Wrap(second);
			else
				throw new System.ArgumentException(StringTable.GetString2(1267928225) + second.GetType().Name);
		}
		if(enumerator.MoveNext())
		{
			Expression third=(Expression)enumerator.Current; 
			if(third is ColumnRef)
				this.descriptor = ColumnSpec.Wrap(third);
			else
				throw new System.ArgumentException(StringTable.GetString2(1267928225) + third.GetType().Name);
		}
	}

	public TaggedName(Expression2 name, string label, ColumnSpec descriptor)
	{
		this.name = name;
		this.label = label;
		this.descriptor = descriptor;
	}

	public static TaggedName FromObject(object value)
	{
		TaggedName result;
		if(value == null || value is TaggedName)
			result = (TaggedName)value;
		else if(value is ArgumentList arguments)
			result = new TaggedName(arguments);
		else
			throw new System.ArgumentException(StringTable.GetString2(1267940913) + value.GetType().Name, StringTable.GetString2(1267928122));
		return result;
	}

	public static TaggedName FromToken(ExternalRef reference, bool flag)
	{
		// The reference becomes an ArgumentList first, so the same positional rules apply.
		TaggedName result = FromObject(ArgumentList.GetInstance(reference, flag));
		return result;
	}

	public Expression2 GetName()
	{
		Expression2 result = this.name;
		return result;
	}
	public ColumnSpec GetDescriptor()
	{
		ColumnSpec result = this.descriptor;
		return result;
	}
	public string GetLabel()
	{
		string result = this.label;
		return result;
	}

	public override Node2 ToAsn1Object()
	{
		NodeCollection2 nodes = new NodeCollection2(System.Array.Empty<Expression>());
		if(this.name != null)
			nodes.Add(new Expression[] {this.name});
		if(this.label != null)
			nodes.Add(new Expression[] {new PlainName(this.label, true)});
		if(this.descriptor != null)
			nodes.Add(new Expression[] {this.descriptor});

		Node2 content=new NodeWrapper(nodes); 
		return content;
	}
}
