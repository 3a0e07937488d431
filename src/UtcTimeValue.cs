/*
 * Holds an ASN.1 UTCTime as its text and encodes it under tag 23. Equality and hash go by the text
 * alone, so one instant written with different offsets counts as different values.
 */
using System;
using System.Globalization;

/// <summary>
/// An ASN.1 UTCTime: YYMMDDHHMM[SS] then Z or an offset. DER writes it in UTC with seconds.
/// </summary>
internal class UtcTimeValue : Node2
{
	/// <summary>
	/// Code page 28591 maps each byte to one char and back unchanged.
	/// </summary>
	private static readonly System.Text.Encoding Latin1 = System.Text.Encoding.GetEncoding(28591);

	private readonly string time;

	public UtcTimeValue(DateTime time)
	{
		// Converts to UTC first, so the trailing Z is true.
		this.time = time.ToUniversalTime().ToString(@"yyMMddHHmmss\Z", DateTimeFormatInfo.InvariantInfo);
	}

	internal UtcTimeValue(byte[] contents)
	{
		time = Latin1.GetString(contents);
	}

	public DateTime ToDateTime()
	{
		return GeneralizedTimeValue.ParseTime(time, 2);
	}

	internal override void EncodeTo(CipherState output)
	{
		output.WriteBlob(23, Latin1.GetBytes(time));
	}

	protected override bool ContentEquals(Node2 other)
	{
		UtcTimeValue that = other as UtcTimeValue;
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
