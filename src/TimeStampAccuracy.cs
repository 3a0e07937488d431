using System;

/// <summary>
/// The accuracy of a time-stamp (RFC 3161, 2.4.2): seconds, then milliseconds under an implicit
/// [0] and microseconds under an implicit [1], each optional; milliseconds and microseconds lie in
/// 1..999.
/// </summary>
internal sealed class TimeStampAccuracy : Expression
{
	private readonly CountValue seconds;

	private readonly CountValue millis;

	private readonly CountValue micros;

	public TimeStampAccuracy(CountValue seconds, CountValue millis, CountValue micros)
	{
		this.seconds = seconds;
		this.millis = CheckRange(millis);
		this.micros = CheckRange(micros);
	}

	private TimeStampAccuracy(ArgumentList seq)
	{
		foreach (Expression item in seq)
		{
			if (item is CountValue)
			{
				seconds = (CountValue)item;
				continue;
			}
			ExternalRef tagged = (ExternalRef)item;
			if (tagged.GetTagNo() == 0)
			{
				millis = CheckRange(CountValue.GetInstance(tagged, false));
			}
			else if (tagged.GetTagNo() == 1)
			{
				micros = CheckRange(CountValue.GetInstance(tagged, false));
			}
			else
			{
				throw new ArgumentException("Invalid tag number in Accuracy");
			}
		}
	}

	private static CountValue CheckRange(CountValue value)
	{
		if (value != null && (value.GetValue().xkv() < 1 || value.GetValue().xkv() > 999 || value.GetValue().BitLength() > 31))
		{
			throw new ArgumentException("Invalid value for millis or micros field");
		}
		return value;
	}

	public static TimeStampAccuracy GetInstance(object obj)
	{
		if (obj == null || obj is TimeStampAccuracy)
		{
			return (TimeStampAccuracy)obj;
		}
		return new TimeStampAccuracy(ArgumentList.GetInstance(obj));
	}

	/// <summary>
	/// The seconds, or null.
	/// </summary>
	public CountValue aasp()
	{
		return seconds;
	}

	/// <summary>
	/// The milliseconds, or null.
	/// </summary>
	public CountValue aasq()
	{
		return millis;
	}

	/// <summary>
	/// The microseconds, or null.
	/// </summary>
	public CountValue aasr()
	{
		return micros;
	}

	public override Node2 ToAsn1Object()
	{
		NodeCollection2 items = new NodeCollection2();
		if (seconds != null)
		{
			items.Add(seconds);
		}
		if (millis != null)
		{
			items.Add(new Descriptor(false, 0, millis));
		}
		if (micros != null)
		{
			items.Add(new Descriptor(false, 1, micros));
		}
		return new NodeWrapper(items);
	}
}
