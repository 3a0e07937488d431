/// <summary>
/// What a sheet's records need to read and write their formulas: the workbook, the sheet, and the
/// phase of the writing ('A' the sheet's cells; 'B' its data validations, whose formulas take
/// values rather than references).
/// </summary>
internal sealed class WriteContext
{
    private readonly DocumentHost host;

    private readonly Cell2 sheet;

    private char phase = 'A';

    public WriteContext(DocumentHost host, Cell2 sheet)
    {
        this.host = host;
        this.sheet = sheet;
    }

    public DocumentHost GetHost()
    {
        return host;
    }

    public Cell2 GetSheet()
    {
        return sheet;
    }

    public char GetPhase()
    {
        return phase;
    }

    public void SetPhase(char value)
    {
        phase = value;
    }

    /// <summary>The token class formulas compile to in this phase (0 reference, 1 value).</summary>
    public int GetTokenClass()
    {
        return phase == 'B' ? 1 : 0;
    }

    /// <summary>Decodes formula tokens (length -1: the size comes first) into a formula, or null.</summary>
    public Formula Decode(RecordBuilder record, ref int offset, int length, int version)
    {
        FormulaNode root = new InstructionDecoder(host.Functions, host.Sheets.GetObserver()).Decode(record, ref offset, length, version);
        return root == null ? null : new Formula(root);
    }
}
