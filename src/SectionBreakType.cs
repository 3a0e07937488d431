/// <summary>
/// Where the section that a paragraph ends is followed by the next one (None: not set).
/// </summary>
internal enum SectionBreakType
{
    None = 0,
    Continuous = 1,
    NextPage = 2,
}
