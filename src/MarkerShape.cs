/// <summary>
/// The outline level of a paragraph: Level1 to Level9 for the nine heading levels.
/// </summary>
internal enum MarkerShape
{
    Level1 = 0,
    Level2 = 1,
    Level3 = 2,
    Level4 = 3,
    Level5 = 4,
    Level6 = 5,
    Level7 = 6,
    Level8 = 7,
    Level9 = 8,
}
