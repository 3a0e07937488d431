/// <summary>
/// The script selector a character format last read; its number is the selector word's default.
/// Level3 to Level5 choose the ASCII, East Asian and complex-script font slots.
/// </summary>
internal enum HeadingLevel
{
	None = 0,
	Level1 = 1,
	Level2 = 2,
	Level3 = 3,
	Level4 = 4,
	Level5 = 5,
}
