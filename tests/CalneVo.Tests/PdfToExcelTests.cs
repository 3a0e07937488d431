/*
 * Converts small generated PDFs to an Excel workbook with PdfConverter and checks the result cell
 * by cell, with rows and columns counted from zero and sheets from one. Convert writes stock.pdf
 * into the shared folder, checks the .xls path and loads the saved file back through
 * ListSeparatorConfig. The last test builds a workbook in memory, saves it and reloads it,
 * checking that a bold font and a double border survive.
 */
using System;
using System.IO;
using RegistrationApp;
using Xunit;

public class PdfToExcelTests : ConversionTests
{
    /// <summary>
    /// A paragraph, a table of stroked lines (Apples 12, Pears 7.5, and a last row whose one cell
    /// spans both columns), and a paragraph under it; a second page holds one paragraph.
    /// </summary>
    private static readonly string[] Pages =
    {
        "BT /F1 12 Tf 40 260 Td (Fruit stock on hand.) Tj ET\n"
            + "1 w 0 G 40 220 m 240 220 l S 40 190 m 240 190 l S 40 160 m 240 160 l S 40 130 m 240 130 l S\n"
            + "40 130 m 40 220 l S 140 160 m 140 220 l S 240 130 m 240 220 l S\n"
            + "BT /F1 12 Tf 50 200 Td (Apples) Tj 100 0 Td (12) Tj -100 -30 Td (Pears) Tj 100 0 Td (7.5) Tj -100 -30 Td (All in the shop) Tj ET\n"
            + "BT /F1 12 Tf 40 90 Td (After the table.) Tj ET\n",
        "BT /F1 12 Tf 40 260 Td (Page two.) Tj ET\n",
    };

    private DocumentHost Convert(ConversionSettings settings, int pages = 1)
    {
        string source = Path.Combine(folder, "stock.pdf");
        // Any pages value other than 1 writes both pages; the default writes only the page with
        // the table.
        File.WriteAllBytes(source, TestPdf.Make(300, 300, "", pages == 1 ? new[] { Pages[0] } : Pages));
        string written = new PdfConverter(settings).Convert(source, NotificationMessage.EDocumentType.Unknown, null, ExportFormat.ToExcel, folder);
        Assert.Equal(Path.Combine(folder, "stock.xls"), written);
        using (FileStream input = File.OpenRead(written))
        {
            return (DocumentHost)ListSeparatorConfig.CreateFromStream(input);
        }
    }

    private static object Value(Cell2 sheet, int row, int column)
    {
        // Hands back whatever wnf puts in its out parameter; the tests compare it with strings and
        // doubles, so a numeric cell reads as a double.
        sheet.wnf(row, column, out object value);
        return value;
    }

    [Fact]
    public void TableCellsAndParagraphsBecomeCellsWithTheirTypesAndMergedAreas()
    {
        Cell2 sheet = Convert(new ConversionSettings()).Sheets[1];
        Assert.Equal("Fruit stock on hand.", Value(sheet, 0, 0));
        Assert.Equal("Apples", Value(sheet, 1, 0));
        // The text 12 comes back as the number 12.0, not as a string.
        Assert.Equal(12.0, Value(sheet, 1, 1));
        Assert.Equal(7.5, Value(sheet, 2, 1));
        Assert.Equal("All in the shop", Value(sheet, 3, 0));
        // Row 3, column 1 is the right half of the spanning last row; its area is on row 3 and
        // ends at column 1, so it covers both columns.
        Cell spanned = sheet.akis().pec(3, 1);
        Assert.True(spanned.IsShared());
        Assert.Equal(3, spanned.GetSharedRow());
        Assert.Equal(1, spanned.GetSharedLastColumn());
        Assert.Equal("After the table.", Value(sheet, 4, 0));

        // Without table detection the page is paragraphs only, each in the first column.
        var settings = new ConversionSettings();
        settings.Excel.SetDetectTables(false);
        sheet = Convert(settings).Sheets[1];
        sheet.wne(out int firstRow, out int firstColumn, out int lastRow, out int lastColumn);
        // A last column of 0 means no value landed past the first column.
        Assert.Equal(0, lastColumn);
    }

    [Fact]
    public void PagesGoToASheetEachOrToOneSheetWithSpacingAfterTheOffsets()
    {
        DocumentHost book = Convert(new ConversionSettings(), 2);
        Assert.Equal(2, book.Sheets.GetCount());
        Assert.Equal("Page two.", Value(book.Sheets[2], 0, 0));

        var settings = new ConversionSettings();
        settings.Excel.SetMergeSheets(true);
        settings.Excel.SetPageSpacing(2);
        settings.Excel.SetRowOffset(1);
        settings.Excel.SetColumnOffset(2);
        book = Convert(settings, 2);
        Assert.Equal(1, book.Sheets.GetCount());
        Cell2 sheet = book.Sheets[1];
        sheet.wne(out int firstRow, out int firstColumn, out int lastRow, out int lastColumn);
        Assert.Equal(1, firstRow);
        Assert.Equal(2, firstColumn);
        // The Apples row's 12 is at table row 1, column 1; the offsets add 1 and 2, giving row 2,
        // column 3.
        Assert.Equal(12.0, Value(sheet, 2, 3));
        // Page one takes rows 1 to 5; two empty rows, then page two.
        Assert.Null(sheet.akis().pec(6, 2));
        Assert.Null(sheet.akis().pec(7, 2));
        // Page one ends at row 5 and the two spacing rows are 6 and 7, so page two starts at row
        // 8, in column 2 because of the column offset.
        Assert.Equal("Page two.", Value(sheet, 8, 2));
    }

    [Fact]
    public void SavedWorkbookKeepsItsFontsAndBorders()
    {
        var host = new DocumentHost();
        Cell2 sheet = host.Sheets.AddItem();
        var bold = new StoredValue();
        bold.bold = true;
        int format = host.aeai.hst(0, host.aeai.hst().Add(bold));
        // Each SetBorder call takes the format number and returns a new one; border index 3 is
        // also the one read back at the end, so the two must match.
        format = host.aeai.SetBorder(format, 3, CellFormats.Style, (int)PrimaryPayload.xlDouble);
        format = host.aeai.SetBorder(format, 3, CellFormats.Weight, (int)SecondaryPayload.xlThick);
        sheet.akis().ped(0, 0).SetValue(sheet, "Bold");
        sheet.wne(0, 0, format);
        var file = new MemoryStream();
        host.Save(file);
        // Rewinds the stream, or the load would start reading at its end.
        file.Position = 0;

        var read = (DocumentHost)ListSeparatorConfig.CreateFromStream(file);
        sheet = read.Sheets[1];
        Assert.Equal("Bold", Value(sheet, 0, 0));
        int written = sheet.wne(0, 0);
        Assert.True(read.aeai.hst()[read.aeai.ahne(written)].bold);
        Assert.Equal((int)PrimaryPayload.xlDouble, read.aeai.GetBorder(written, 3, CellFormats.Style));
    }
}
