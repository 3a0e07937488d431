using RegistrationApp;
using Xunit;

public class OptionsWindowTests
{
    [Fact]
    public void ParseIntReadsWholeNumbersAndFallsBackOnAnythingElse()
    {
        Assert.Equal(42, OptionsWindow.ParseInt("42", 7));
        Assert.Equal(7, OptionsWindow.ParseInt("", 7));
        // A partly numeric text is not read up to its first bad character; the whole value falls
        // back.
        Assert.Equal(7, OptionsWindow.ParseInt("4x", 7));
        Assert.Equal(12f, OptionsWindow.ParseFloat("12", 0f));
        Assert.Equal(3f, OptionsWindow.ParseFloat("twelve", 3f));
    }

    [Fact]
    public void RangesKeepTheTypedNumberWithinTheirBoundsAndDefaultWhenItDoesNotParse()
    {
        var resolution = new OptionsWindow.IntRange { Min = 72, Max = int.MaxValue, Default = 72 };
        Assert.Equal(150, resolution.Validate("150"));
        // A number below Min is raised to Min. Only text that does not parse takes Default.
        Assert.Equal(72, resolution.Validate("10"));
        Assert.Equal(72, resolution.Validate("abc"));

        var scale = new OptionsWindow.FloatRange { Min = 0.001f, Max = 20, Default = 1 };
        Assert.Equal(20f, scale.Validate("50"));
        Assert.Equal(0.001f, scale.Validate("0"));
        Assert.Equal(1f, scale.Validate(""));
    }

    [Fact]
    public void PathValidatorDropsCharactersNoPathMayHold()
    {
        // Both the surrounding spaces and the NUL character are removed.
        Assert.Equal("out", new OptionsWindow.PathValidator().Validate(" o\0ut "));
    }
}
