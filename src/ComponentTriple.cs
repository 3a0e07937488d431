/*
 * Wraps a three-element argument list as a relation, algorithm parameters and a byte block, and
 * forwards row, column, count, header, footer and summary queries to the relation. Instances come
 * only through Create, which reuses an existing ComponentTriple, and ToAsn1Object writes the parts
 * back out in list order.
 */
using System;
using System.Collections;

internal sealed class ComponentTriple : Expression
{
	private readonly Relation relation;

	private readonly AlgorithmParameters parameters;

	private readonly ByteBlock block;

	private ComponentTriple(ArgumentList str)
	{
		// Any count other than three is rejected, and the elements are then read by index 0, 1 and
		// 2.
		if (str.GetCount() != 3)
		{
			throw new ArgumentException(StringTable.GetString2(1267966549), StringTable.GetString2(1267966503));
		}
		relation = Relation.FromObject((object)str[0]);
		parameters = AlgorithmParameters.GetInstance((object)str[1]);
		block = ByteBlock.GetInstance((object)str[2]);
	}

	public static ComponentTriple Create(ExternalRef reference, bool explicitly)
	{
		ComponentTriple triple = Create((object)ArgumentList.GetInstance(reference, explicitly));
		return triple;
	}

	public static ComponentTriple Create(object obj)
	{
		if (obj is ComponentTriple)
		{
			return (ComponentTriple)obj;
		}
		// Null input throws instead of producing an empty triple.
		if (obj != null)
		{
			return new ComponentTriple(ArgumentList.GetInstance(obj));
		}
		throw new ArgumentException(StringTable.GetString2(1267988781), StringTable.GetString2(1267966492));
	}

	public Relation GetPrimaryPart()
	{
		return relation;
	}

	public SourceHandle[] GetColumns()
	{
		return relation.GetColumns();
	}

	public IEnumerable GetRows()
	{
		return relation.GetRows();
	}

	public AlgorithmParameters GetSecondaryPart()
	{
		return parameters;
	}

	public ByteBlock GetTertiaryPart()
	{
		return block;
	}

	public int GetCount()
	{
		return relation.GetCount();
	}

	public NameReference2 GetHeader()
	{
		return relation.GetHeader();
	}

	public AttributeSet GetFooter()
	{
		return relation.GetFooter();
	}

	public AttributeSet GetSummary()
	{
		return relation.GetSummary();
	}

	public override Node2 ToAsn1Object()
	{
		// Uses the same order as the constructor's indexes, so each part keeps its position.
		return new NodeWrapper(new Expression[] { relation, parameters, block });
	}
}
