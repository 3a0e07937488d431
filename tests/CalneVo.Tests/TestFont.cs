/// <summary>
/// A font for the tests that lay out pages (Mono has no WPF, whose fonts the system font
/// catalogue reads): its characters are all half an em wide, its family is the name given.
/// </summary>
internal class TestFont : FontMetrics
{
    private readonly string family;

    public TestFont(string family)
    {
        this.family = family;
    }

    public override string FamilyName() { return family; }
    public override string StyledName() { return family; }
    public override double Ascent() { return 0.8; }
    public override double Descent() { return -0.2; }
    public override double LineSpacing() { return 1.15; }
    public override bool IsItalic() { return false; }
    public override bool IsBold() { return false; }
    public override int[] CharacterWidths(int code) { return new[] { 0, 500 }; }
    public override int GetCharacterWidth(int code) { return 500; }
}
