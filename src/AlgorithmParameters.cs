using System;

/// <summary>
/// An X.509 AlgorithmIdentifier: the algorithm's object identifier and its optional parameters,
/// written as a sequence of one or two elements.
/// </summary>
internal class AlgorithmParameters : Expression
{
	private readonly Expression2 algorithm;

	private readonly Expression parameters;

	public AlgorithmParameters(Expression2 algorithm)
	{
		this.algorithm = algorithm;
	}

	public AlgorithmParameters(string algorithm) : this(new Expression2(algorithm))
	{
	}

	public AlgorithmParameters(Expression2 algorithm, Expression parameters)
	{
		this.algorithm = algorithm;
		this.parameters = parameters;
	}

	private AlgorithmParameters(ArgumentList seq)
	{
		if (seq.GetCount() < 1 || seq.GetCount() > 2)
		{
			throw new ArgumentException("Bad sequence size: " + seq.GetCount(), "seq");
		}
		algorithm = Expression2.GetInstance(seq[0]);
		if (seq.GetCount() == 2)
		{
			parameters = seq[1];
		}
	}

	public static AlgorithmParameters GetInstance(object obj)
	{
		if (obj == null || obj is AlgorithmParameters)
		{
			return (AlgorithmParameters)obj;
		}
		return new AlgorithmParameters(ArgumentList.GetInstance(obj));
	}

	public static AlgorithmParameters GetInstance(ExternalRef obj, bool explicitly)
	{
		return GetInstance(ArgumentList.GetInstance(obj, explicitly));
	}

	/// <summary>
	/// The algorithm's object identifier.
	/// </summary>
	public Expression2 __n5cc03a4a7e5cb668b35e20a2()
	{
		return algorithm;
	}

	/// <summary>
	/// The parameters, or null when there are none.
	/// </summary>
	public Expression kkj()
	{
		return parameters;
	}

	public override Node2 ToAsn1Object()
	{
		if (parameters == null)
		{
			return new NodeWrapper(algorithm);
		}
		return new NodeWrapper(algorithm, parameters);
	}
}
