using System;

/// <summary>
/// An X.509 Time: a UTCTime for the years 1950 to 2049 and a GeneralizedTime for any other.
/// </summary>
internal class AttributeSet : Expression, IDescribable
{
	private readonly Node2 time;

	public AttributeSet(Node2 time)
	{
		if (!(time is UtcTimeValue) && !(time is GeneralizedTimeValue))
		{
			throw new ArgumentException("unknown object passed to Time", "time");
		}
		this.time = time;
	}

	public AttributeSet(DateTime date)
	{
		int year = date.ToUniversalTime().Year;
		time = year < 1950 || year > 2049 ? (Node2)new GeneralizedTimeValue(date) : new UtcTimeValue(date);
	}

	public static AttributeSet tpv(object obj)
	{
		if (obj == null || obj is AttributeSet)
		{
			return (AttributeSet)obj;
		}
		if (obj is UtcTimeValue || obj is GeneralizedTimeValue)
		{
			return new AttributeSet((Node2)obj);
		}
		throw new ArgumentException("unknown object in factory: " + obj.GetType().Name, "obj");
	}

	/// <summary>
	/// The time in UTC.
	/// </summary>
	public DateTime ajqu()
	{
		return time is GeneralizedTimeValue ? ((GeneralizedTimeValue)time).ajww() : ((UtcTimeValue)time).ToDateTime();
	}

	public override Node2 ToAsn1Object()
	{
		return time;
	}

	public override string ToString()
	{
		return time.ToString();
	}
}
