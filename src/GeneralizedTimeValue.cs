/*
 * Holds an ASN.1 GeneralizedTime as its text, built either from a DateTime converted to UTC or
 * from raw content bytes, and writes the same text back as content bytes under tag 24. ParseTime
 * turns the text into a UTC DateTime. It reads the year and the fixed two-digit fields, then
 * optional minutes and seconds, an optional fraction and a zone suffix; the same parser serves
 * two-digit-year times. Equality and hashing compare only the stored text, so two spellings of one
 * instant are unequal.
 */
using System;
using System.Globalization;

/// <summary>
/// An ASN.1 GeneralizedTime: YYYYMMDDHH[MM[SS[.fff]]] then Z, an offset +HHMM or -HHMM, or
/// nothing for local time. Written from a DateTime in UTC, with milliseconds when not zero.
/// </summary>
internal class GeneralizedTimeValue : Node2
{
	private readonly string time;

	public GeneralizedTimeValue(DateTime time)
	{
		// With FFF, trailing zero digits of the fraction are dropped, and the dot goes too when
		// all are zero: 12:00:00.500 gives "120000.5Z", and 12:00:00.000 gives "120000Z".
		this.time = time.ToUniversalTime().ToString(@"yyyyMMddHHmmss.FFF\Z", DateTimeFormatInfo.InvariantInfo);
	}

	internal GeneralizedTimeValue(byte[] contents)
	{
		// Latin-1 maps each byte to one char, so EncodeTo gives back the same bytes.
		time = Latin1.GetString(contents);
	}

	private static readonly System.Text.Encoding Latin1 = System.Text.Encoding.GetEncoding(28591);

	public static GeneralizedTimeValue GetInstance(object obj)
	{
		// Null passes through as null; any other type is rejected.
		if (obj == null || obj is GeneralizedTimeValue)
		{
			return (GeneralizedTimeValue)obj;
		}
		throw new ArgumentException("illegal object in GetInstance: " + obj.GetType().Name, "obj");
	}

	public string GetTime()
	{
		return time;
	}

	public DateTime ajww()
	{
		return ParseTime(time, 4);
	}

	/// <summary>
	/// Reads a time of either kind; yearDigits is 4 for GeneralizedTime and 2 for UTCTime, whose
	/// years 50 to 99 are 1950 to 1999 and 00 to 49 are 2000 to 2049. The result is in UTC.
	/// </summary>
	internal static DateTime ParseTime(string text, int yearDigits)
	{
		int year = Digits(text, 0, yearDigits);
		if (yearDigits == 2)
		{
			year += year < 50 ? 2000 : 1900;
		}
		int i = yearDigits;
		int month = Digits(text, i, 2);
		int day = Digits(text, i + 2, 2);
		int hour = Digits(text, i + 4, 2);
		i += 6;
		int minute = 0;
		int second = 0;
		if (i < text.Length && char.IsDigit(text[i]))
		{
			minute = Digits(text, i, 2);
			i += 2;
			if (i < text.Length && char.IsDigit(text[i]))
			{
				second = Digits(text, i, 2);
				i += 2;
			}
		}
		long ticks = 0;
		// The fraction may follow a dot or a comma, e.g. ".5" gives 0.5 × 10,000,000 = 5,000,000
		// ticks.
		if (i < text.Length && (text[i] == '.' || text[i] == ','))
		{
			int start = ++i;
			while (i < text.Length && char.IsDigit(text[i]))
			{
				i++;
			}
			ticks = (long)(double.Parse("0." + text.Substring(start, i - start), CultureInfo.InvariantCulture) * TimeSpan.TicksPerSecond);
		}
		DateTime result = new DateTime(year, month, day, hour, minute, second).AddTicks(ticks);
		// With no suffix, the time is taken as local time and converted with the machine's time
		// zone.
		if (i == text.Length)
		{
			return DateTime.SpecifyKind(result, DateTimeKind.Local).ToUniversalTime();
		}
		if (text[i] == 'Z' && i + 1 == text.Length)
		{
			return DateTime.SpecifyKind(result, DateTimeKind.Utc);
		}
		if ((text[i] == '+' || text[i] == '-') && (i + 3 == text.Length || i + 5 == text.Length))
		{
			// "+0130" gives 90 minutes and the short "+01" gives 60; a '+' zone is ahead of UTC,
			// so the offset is subtracted.
			int offset = Digits(text, i + 1, 2) * 60 + (i + 5 == text.Length ? Digits(text, i + 3, 2) : 0);
			result = text[i] == '+' ? result.AddMinutes(-offset) : result.AddMinutes(offset);
			return DateTime.SpecifyKind(result, DateTimeKind.Utc);
		}
		throw new FormatException("invalid time: " + text);
	}

	private static int Digits(string text, int start, int count)
	{
		// Too-short text fails here; NumberStyles.None also rejects signs and spaces in a field.
		if (start + count > text.Length)
		{
			throw new FormatException("invalid time: " + text);
		}
		return int.Parse(text.Substring(start, count), NumberStyles.None, CultureInfo.InvariantCulture);
	}

	internal override void EncodeTo(CipherState output)
	{
		output.WriteBlob(24, Latin1.GetBytes(time));
	}

	protected override bool ContentEquals(Node2 other)
	{
		GeneralizedTimeValue that = other as GeneralizedTimeValue;
		return that != null && time == that.time;
	}

	protected override int ComputeHashCode()
	{
		return time.GetHashCode();
	}

	public override string ToString()
	{
		return time;
	}
}
