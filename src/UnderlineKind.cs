/// <summary>
/// Underline of a character format. The numbers are the defaults of the underline words, which
/// ApplyToken casts back to this type.
/// </summary>
internal enum UnderlineKind
{
	None = 0,
	Single = 1,
	Words = 2,
	Double = 3,
	Dotted = 4,
	Thick = 5,
	Dash = 6,
	DotDash = 7,
	DotDotDash = 8,
	Wave = 9,
	DoubleWave = 10,
	HeavyWave = 11,
	LongDash = 12,
	ThickDash = 13,
	ThickDotDash = 14,
	ThickDotDotDash = 15,
	ThickLongDash = 16,
	ThickDotted = 17,
}
