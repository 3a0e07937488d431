using System.Collections.Generic;
using System.Windows;
using Xunit;

public class NotificationMessageTests
{
    [Fact]
    public void StatusDecidesWhatTheItemShows()
    {
        // The full path is set here; once Ready, the button text is only the file name,
        // "report.png".
        var item = new NotificationMessage { OutputFullName = "/out/report.png" };
        var raised = new List<string>();
        // Records change notifications, so the derived texts can be checked to raise their own.
        item.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);

        item.FileStatus = ConversionState.Converting;
        Assert.Equal(Visibility.Visible, item.ProgessBarVisible);
        Assert.Equal(string.Empty, item.OutputButtonText);

        item.FileStatus = ConversionState.Ready;
        Assert.Equal("report.png", item.OutputButtonText);
        Assert.Equal(Visibility.Visible, item.OutputVisible);
        Assert.Equal(Visibility.Hidden, item.ProgessBarVisible);

        item.FileStatus = ConversionState.Error;
        Assert.Equal("! warning !  ", item.OutputButtonText);
        Assert.Equal(Visibility.Visible, item.ErrorLabelVisible);
        Assert.Equal(Visibility.Hidden, item.OutputVisible);
        Assert.Contains("OutputButtonText", raised);
        Assert.Contains("ErrorLabelVisible", raised);
    }

    [Fact]
    public void SourceTextsShortenTheNameAndGiveSizeAndPages()
    {
        // Sizes show in whole units with no fraction, so 1535 bytes reads "1 KB". The name keeps
        // 22 characters and then "...".
        var item = new NotificationMessage { SourceFileName = "/in/a-rather-long-report-name.pdf", FileSize = 1535 };
        Assert.Equal("a-rather-long-report-n...", item.SourceLabelText);
        Assert.Equal("1 KB", item.SourceInfoLabelText);

        item.FileSize = 3500000;
        item.TotalPages = 4;
        Assert.Equal("3 MB, 4 Page(s)", item.SourceInfoLabelText);

        item.FileSize = 900;
        // With zero pages, the page count is left out of the text.
        item.TotalPages = 0;
        Assert.Equal("900 B", item.SourceInfoLabelText);
    }
}
