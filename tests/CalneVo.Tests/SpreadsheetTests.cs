/*
 * Tests spreadsheet evaluation on a DocumentHost: formulas typed into cells, BIFF8 formula tokens
 * decoded by InstructionDecoder and evaluated as one cell, a formula compiled to tokens and
 * decoded back, columns and rows deleted from conditional format ranges, and character runs and
 * borders applied to cells. Workbook builds the fixture most tests share; Value and Tokens assert
 * the EvalResult and return the computed value.
 */
using System;
using Xunit;

public class SpreadsheetTests
{
    // A workbook whose first sheet holds 10, 20 and 30 in A1:A3 and "abc" in C1.
    private static DocumentHost Workbook(out Cell2 sheet)
    {
        var host = new DocumentHost();
        sheet = host.Sheets.AddItem();
        // Rows 0 to 2 of column 0 get 10.0 × (r + 1): 10, 20 and 30.
        for (int r = 0; r < 3; r++) sheet.akis().ped(r, 0).SetValue(sheet, 10.0 * (r + 1));
        sheet.akis().ped(0, 2).SetValue(sheet, "abc");
        return host;
    }

    private static object Value(Cell2 sheet, int row, int column, EvalResult expected = EvalResult.Success)
    {
        // wnf returns the result code and hands the value out; a test that expects an error passes
        // its EvalResult.
        Assert.Equal(expected, sheet.wnf(row, column, out object value));
        return value;
    }

    // Evaluates BIFF8 formula tokens (given as hex) as the cell E1 of the first sheet.
    private static object Tokens(DocumentHost host, string hex, EvalResult expected = EvalResult.Success)
    {
        var record = new RecordBuilder(64);
        // Each space-separated hex pair is appended to the record as one byte.
        foreach (string b in hex.Split(' ')) record.aehp(Convert.ToByte(b, 16));
        int offset = 0;
        // Decoding starts at offset 0, which moves by ref; a null root fails the test before
        // anything is evaluated.
        FormulaNode root = new InstructionDecoder(host.Functions, host.Sheets.GetObserver()).Decode(record, ref offset, (int)record.aehq(), 0x600);
        Assert.NotNull(root);
        Assert.Equal(expected, host.aeba(1, new Formula(root), 0, 4, out object value));
        return value;
    }

    [Fact]
    public void CellFormulasEvaluateWithPrecedenceReferencesAndErrors()
    {
        DocumentHost host = Workbook(out Cell2 sheet);
        Cell2 other = host.Sheets.AddItem();
        // 10 + 20 × 2 − 30 / 3 = 40: multiplication and division bind before addition.
        sheet.akis().ped(0, 1).SetValue(sheet, "=A1+A2*2-$A$3/3");
        // The unary minus binds before ^: (−30)^2 = 900, / 100 = 9, then & joins "abc" to give
        // "9abc".
        sheet.akis().ped(1, 1).SetValue(sheet, "=-(A1+A2)^2/100&C1");
        // A1 − 10 is 0, so the division yields DivisionByZero.
        sheet.akis().ped(2, 1).SetValue(sheet, "=A3/(A1-10)");
        // Comparisons run left to right: A1<A2 is TRUE, and TRUE=TRUE is true.
        sheet.akis().ped(3, 1).SetValue(sheet, "=A1<A2=TRUE");
        // 20 + 40 × 50% = 40, with the first sheet named both quoted and unquoted.
        other.akis().ped(0, 0).SetValue(other, "='Sheet1'!A2+Sheet1!B1*50%");
        // The formula is incomplete; its cell evaluates with Success to its own text.
        sheet.akis().ped(4, 1).SetValue(sheet, "=A1+");
        // The name Total stands for A1+A2 = 30, so =Total*2 gives 60.
        host.Measurer.Add("Total", 0, "=A1+A2");
        sheet.akis().ped(5, 1).SetValue(sheet, "=Total*2");

        Assert.Equal(40.0, Value(sheet, 0, 1));
        Assert.Equal("9abc", Value(sheet, 1, 1));
        Value(sheet, 2, 1, EvalResult.DivisionByZero);
        Assert.Equal(true, Value(sheet, 3, 1));
        Assert.Equal(40.0, Value(other, 0, 0));
        Assert.Equal("=A1+", Value(sheet, 4, 1));
        Assert.Equal(60.0, Value(sheet, 5, 1));
        Assert.Equal("=A1+A2*2-$A$3/3", sheet.akis().pec(0, 1).GetDisplayValue(sheet));

        // The tokens a parsed formula compiles to decode back to the same formula.
        Formula formula = sheet.akis().pec(0, 1).GetFormula();
        // Tokens compiled for BIFF8 are decoded with length −1 and compared as text with the
        // parsed formula.
        RecordBuilder compiled = host.aeba(BiffVersion.Biff8, formula, 0, 1, 1, 0);
        int offset = 0;
        FormulaNode decoded = new InstructionDecoder(host.Functions, host.Sheets.GetObserver()).Decode(compiled, ref offset, -1, 0x600);
        Assert.Equal(formula.ToText(host, 0, 1), new Formula(decoded).ToText(host, 0, 1));
    }

    [Fact]
    public void WorksheetFunctionsComputeTheirPublishedResults()
    {
        DocumentHost host = Workbook(out Cell2 sheet);
        // ROUND(2.345, 2): a function of fixed arguments (27), its arguments in written order.
        Assert.Equal(2.35, (double)Tokens(host, "1F C3 F5 28 5C 8F C2 02 40 1E 02 00 41 1B 00"), 10);
        // MATCH(25, A1:A3, 1) = 2, the largest key not above 25 (variable arguments, 64).
        string area = "25 00 00 02 00 00 C0 00 C0";
        // 25 lies between 20 and 30, so MATCH gives position 2, an int; COUNT below gives an
        // unsigned 3.
        Assert.Equal(2, Tokens(host, "1E 19 00 " + area + " 1E 01 00 42 03 40 00"));
        // SUMIF(A1:A3, ">15") = 50, COUNT(A1:A3, C1) = 3, AVERAGE(A1:A3) = 20.
        Assert.Equal(50.0, Tokens(host, area + " 17 03 00 3E 31 35 42 02 59 01"));
        // C1 holds text, so COUNT counts only the three numbers of A1:A3.
        Assert.Equal(3u, Tokens(host, area + " 24 00 00 02 C0 42 02 00 00"));
        Assert.Equal(20.0, Tokens(host, area + " 42 01 05 00"));
        // SUM(5, A1:A3) = 65, the area inside a memory function (0x29) read after another argument.
        Assert.Equal(65.0, Tokens(host, "1E 05 00 29 09 00 " + area + " 42 02 04 00"));
    }

    [Fact]
    public void NormsinvGivesTheTailQuantiles()
    {
        DocumentHost host = Workbook(out Cell2 sheet);
        // NORMSINV (296) of 0.01 and 0.99, below and above the central region.
        Assert.Equal(-2.32634787, (double)Tokens(host, "1F 7B 14 AE 47 E1 7A 84 3F 41 28 01"), 6);
        // The 0.99 quantile is the negative of the 0.01 one; both are compared to six decimal
        // places.
        Assert.Equal(2.32634787, (double)Tokens(host, "1F AE 47 E1 7A 14 AE EF 3F 41 28 01"), 6);
    }

    [Fact]
    public void ModTakesTheSignOfTheDivisor()
    {
        // −7 = 3 × (−3) + 2, so the remainder is 2 and takes the sign of the divisor.
        DocumentHost host = Workbook(out Cell2 sheet);
        // MOD (39) of -7 and 3.
        Assert.Equal(2.0, Tokens(host, "1F 00 00 00 00 00 00 1C C0 1E 03 00 41 27 00"));
    }

    [Fact]
    public void ConditionalFormatRangesLoseTheDeletedColumnOrRow()
    {
        // A CONDFMT body: no blocks, flags 0, bounds and one range, A1:C3 (rows 0-2, columns 0-2).
        var record = new RecordBuilder(22);
        foreach (int word in new[] { 0, 0, 0, 2, 0, 2, 1, 0, 2, 0, 2 }) record.aehq(word);
        var group = new RecordWriter();
        group.ahmm(record);
        var list = new SegmentList();
        list.Read(group);
        // Prints entry i as advk-advl/advm-advn; the asserts show the first pair as rows and the
        // second as columns.
        Func<int, string> range = i => list[i].advk() + "-" + list[i].advl() + "/" + list[i].advm() + "-" + list[i].advn();

        // Deleting column 1 splits A1:C3 into two ranges, columns 2 and 0, neither renumbered.
        list.DeleteColumn(1);
        Assert.Equal("0-2/2-2 0-2/0-0", range(0) + " " + range(1));
        // Deleting row 0 leaves rows 1-2 in each range, and the column 0 range now comes first.
        list.DeleteRow(0);
        Assert.Equal("1-2/0-0 1-2/2-2", range(0) + " " + range(1));
    }

    [Fact]
    public void CharacterRunsAndBordersApplyToTheirCellsOnly()
    {
        DocumentHost host = Workbook(out Cell2 sheet);
        sheet.akis().ped(5, 0).SetValue(sheet, "Hello world");
        var cell = new RangeParser(sheet, 5, 0, 5, 0);
        // Start 6, length 5 covers "world" in "Hello world"; bold applies to it alone, and "Hello"
        // (0, 5) stays regular.
        ICellValue word = new CellRange(cell, 6, 5);
        word.SetBold(true);
        Assert.True(word.GetBold());
        Assert.False(((ICellValue)new CellRange(cell, 0, 5)).GetBold());
        // The run 0-5 is replaced, and a length of −1 below reads to the text's end.
        new CellRange(cell, 0, 5).WriteText("Howdy");
        Assert.Equal("Howdy world", sheet.akis().pec(5, 0).GetValue(sheet));
        Assert.Equal("world", new CellRange(cell, 6, -1).GetText());

        // The inside vertical border of A1:B2 is the right border of column A and the left of B.
        var block = new RangeParser(sheet, 0, 0, 1, 1);
        // The inside vertical border of A1:B2 reads as B2's left edge and A1's right edge, while
        // A1's left edge stays without a line.
        block.Set(ValueKey.xlInsideVertical, PrimaryPayload.xlDouble);
        // Index 3 on the block's top edge gives B1's top edge a tint of (255, 0, 0); B2, not on
        // that edge, reports −4105.
        new ValueBinding(block, ValueKey.xlEdgeTop).Index = 3;
        Assert.Equal(PrimaryPayload.xlDouble, new RangeParser(sheet, 1, 1, 1, 1).GetPrimary(ValueKey.xlEdgeLeft));
        Assert.Equal(PrimaryPayload.xlDouble, new RangeParser(sheet, 0, 0, 0, 0).GetPrimary(ValueKey.xlEdgeRight));
        Assert.Equal(PrimaryPayload.xlLineStyleNone, new RangeParser(sheet, 0, 0, 0, 0).GetPrimary(ValueKey.xlEdgeLeft));
        Assert.Equal(System.Drawing.Color.FromArgb(255, 0, 0), new RangeParser(sheet, 0, 1, 0, 1).GetTint(ValueKey.xlEdgeTop));
        Assert.Equal(-4105, new RangeParser(sheet, 1, 1, 1, 1).GetIndex(ValueKey.xlEdgeTop));
    }
}
