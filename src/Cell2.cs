using System.IO;

/// <summary>
/// A worksheet of a DocumentHost workbook: its tab position, name and id, its visibility and
/// selection, its cells and its own built-in names (print area, print titles). It writes its
/// BOUNDSHEET entry, its BIFF5 EXTERNSHEET entry, its built-in NAME records and its substream.
/// </summary>
internal sealed partial class Cell2 : IPropertyBag
{
    internal DocumentHost wls;

    private readonly int id;

    private readonly CellTable cells = new CellTable();

    private readonly TextMeasurer builtInNames;

    private int position;

    private string name;

    private bool selected;

    private CellState state = CellState.Visible;

    private BiffVersion encoding = BiffVersion.Biff8;

    private uint offset;

    private CellStyle2 style = new CellStyle2();

    private readonly PageSetup2 pageSetup;

    public Cell2(DocumentHost host, int position, string name, int id)
    {
        wls = host;
        pageSetup = new PageSetup2(this);
        this.position = position;
        this.name = name;
        this.id = id;
        builtInNames = new TextMeasurer(host, id);
    }

    public int GetId()
    {
        return id;
    }

    public string GetName()
    {
        return name;
    }

    public int GetPosition()
    {
        return position;
    }

    public void SetPosition(int position)
    {
        this.position = position;
    }

    /// <summary>Renames the sheet; a name another sheet has is refused.</summary>
    public void SetText(string text)
    {
        if (text == name)
        {
            return;
        }
        if (!wls.Sheets.IsNameAvailable(position, text))
        {
            throw new System.ArgumentException(text);
        }
        wls.Sheets.RenameItem(position, name, text);
        name = text;
    }

    /// <summary>Selects the sheet, which makes it the workbook's active sheet.</summary>
    public void Select()
    {
        selected = true;
        wls.Sheets.activeItem = this;
    }

    public void Deselect()
    {
        selected = false;
    }

    public bool IsSelected()
    {
        return selected;
    }

    public void SetSelected(bool value)
    {
        if (value)
        {
            Select();
        }
        else
        {
            Deselect();
        }
    }

    public CellState GetState()
    {
        return state;
    }

    /// <summary>
    /// Hides or shows the sheet; the workbook then moves its first tab and selection to a visible
    /// sheet, or back.
    /// </summary>
    public void SetHidden(bool hidden)
    {
        CellState value = hidden ? CellState.Hidden : CellState.Visible;
        if (value == state)
        {
            return;
        }
        state = value;
        if (hidden)
        {
            wls.Sheets.Deactivate(position);
        }
        else
        {
            wls.Sheets.Release(position);
        }
    }

    public void SetVisible(bool value)
    {
        SetHidden(!value);
    }

    /// <summary>The cells of the sheet.</summary>
    public CellTable akis()
    {
        return cells;
    }

    /// <summary>
    /// Whether a cell at row and column fits the format being written (BIFF5: 16384 rows, BIFF8:
    /// 65536; 256 columns in both).
    /// </summary>
    public bool wnf(int row, int column)
    {
        int rows = encoding == BiffVersion.Biff5 ? 16384 : 65536;
        return row >= 0 && row < rows && column >= 0 && column < 256;
    }

    /// <summary>The value of the cell at row and column (a blank one has none).</summary>
    public EvalResult wnf(int row, int column, out object value)
    {
        Cell cell = cells.pec(row, column);
        if (cell == null)
        {
            value = null;
            return EvalResult.Success;
        }
        return cell.ReadValue(this, out value);
    }

    /// <summary>The rows and columns the cells take, or false when the sheet has none.</summary>
    public bool wne(out int firstRow, out int firstColumn, out int lastRow, out int lastColumn)
    {
        return cells.GetBounds(out firstRow, out firstColumn, out lastRow, out lastColumn);
    }

    /// <summary>The format of the cell at row and column (0 for a cell that does not exist).</summary>
    public int wne(int row, int column)
    {
        Cell cell = cells.pec(row, column);
        return cell == null ? 0 : cell.GetSharedIndex();
    }

    /// <summary>Gives the cell at row and column the format, creating the cell when needed.</summary>
    public void wne(int row, int column, int format)
    {
        Cell cell = cells.ped(row, column);
        wls.aeai.adfs(cell.GetSharedIndex(), format);
        cell.SetSharedIndex(format);
    }

    /// <summary>The sheet's built-in names.</summary>
    public TextMeasurer GetDefinedNames()
    {
        return builtInNames;
    }

    public HeaderFooterText FindDefinedName(string text)
    {
        return builtInNames.Find(text);
    }

    /// <summary>Prepares the sheet to be written in version.</summary>
    public void ApplyEncoding(BiffVersion version)
    {
        encoding = version;
    }

    public void SetEncoding(BiffVersion version)
    {
        encoding = version;
    }

    /// <summary>The stream position of the sheet's substream, which its BOUNDSHEET entry holds.</summary>
    public void SetOffset(BiffVersion version, uint offset)
    {
        encoding = version;
        this.offset = offset;
    }

    public void ApplyStyle(CellStyle2 style)
    {
        this.style = style;
    }

    /// <summary>The bytes of the sheet's substream.</summary>
    public int GetRecordSize()
    {
        RecordWriter writer = new RecordWriter();
        WriteTo(writer);
        using (MemoryStream stream = new MemoryStream())
        {
            writer.WriteTo(stream);
            return (int)stream.Length;
        }
    }

    /// <summary>
    /// The BIFF5 EXTERNSHEET record that names this sheet: the encoded name is the marker 3 (a
    /// sheet of this workbook) and the name.
    /// </summary>
    public void WriteRecords(RecordWriter writer, BiffVersion version)
    {
        RecordBuilder record = writer.hrl((uint)(6 + name.Length));
        record.aehp(0x17, 2 + name.Length);
        record.aehp((byte)(1 + name.Length));
        record.aehp((byte)3);
        record.alvz(name);
        writer.ahmm(record);
    }

    /// <summary>
    /// The BOUNDSHEET record: the substream's position, the visibility, the sheet type (0, a
    /// worksheet) and the name.
    /// </summary>
    public void WriteRows(RecordWriter writer, BiffVersion version)
    {
        bool biff5 = version == BiffVersion.Biff5;
        int body = biff5 ? 7 + name.Length : 8 + name.Length * 2;
        RecordBuilder record = writer.hrl((uint)(4 + body));
        record.aehp(0x85, body);
        record.aehq(offset);
        record.aehp((byte)state);
        record.aehp((byte)0);
        record.aehp((byte)name.Length);
        if (biff5)
        {
            record.alvz(name);
        }
        else
        {
            record.aehp((byte)1);
            record.aehq(name);
        }
        writer.ahmm(record);
    }

    /// <summary>The NAME records of the sheet's built-in names.</summary>
    public void WriteStrings(RecordWriter writer, BiffVersion version)
    {
        builtInNames.WriteEntry(writer, version, id);
    }

    /// <summary>
    /// The sheet's substream in the current format: BOF, the default row height, the page setup,
    /// the default column width, DIMENSIONS, a ROW record for each row with cells, the cells,
    /// WINDOW2, the merged areas (BIFF8) and EOF.
    /// </summary>
    public void WriteTo(RecordWriter writer)
    {
        bool biff5 = encoding == BiffVersion.Biff5;
        RecordBuilder record = writer.hrl(20);
        record.aehp(0x809, biff5 ? 8 : 16);
        record.aehq((int)encoding);
        record.aehq(0x10);
        record.aehq(0x0DBB);
        record.aehq(0x07CC);
        if (!biff5)
        {
            record.aehp(0);
            record.aehp(0x0106);
        }
        writer.ahmm(record);

        record = writer.hrl(8);
        record.aehp(0x225, 4);
        record.aehq(0);
        record.aehq(style.RowHeight);
        writer.ahmm(record);
        pageSetup.WriteAllRecords(writer, encoding);
        pageSetup.WritePageSetupRecord(writer, encoding);

        record = writer.hrl(6);
        record.aehp(0x55, 2);
        record.aehq(style.ColumnWidth);
        writer.ahmm(record);

        int firstRow, firstColumn, lastRow, lastColumn;
        bool any = wne(out firstRow, out firstColumn, out lastRow, out lastColumn);
        record = writer.hrl(18);
        record.aehp(0x200, biff5 ? 10 : 14);
        if (biff5)
        {
            record.aehq(any ? firstRow : 0);
            record.aehq(any ? lastRow + 1 : 0);
        }
        else
        {
            record.aehq((uint)(any ? firstRow : 0));
            record.aehq((uint)(any ? lastRow + 1 : 0));
        }
        record.aehq(any ? firstColumn : 0);
        record.aehq(any ? lastColumn + 1 : 0);
        record.aehq(0);
        writer.ahmm(record);

        foreach (int row in cells.GetRows())
        {
            if (!wnf(row, 0))
            {
                continue;
            }
            int first = -1;
            int last = -1;
            foreach (Cell cell in cells.GetCells(row))
            {
                if (first < 0)
                {
                    first = cell.GetColumn();
                }
                last = cell.GetColumn();
            }
            record = writer.hrl(20);
            record.aehp(0x208, 16);
            record.aehq(row);
            record.aehq(first);
            record.aehq(last + 1);
            record.aehq(style.RowHeight);
            record.aehq(0);
            record.aehq(0);
            record.aehq(0x0100);
            record.aehq(0x0F);
            writer.ahmm(record);
        }
        foreach (int row in cells.GetRows())
        {
            foreach (Cell cell in cells.GetCells(row))
            {
                cell.WriteTo(writer, encoding, this);
            }
        }

        record = writer.hrl(22);
        record.aehp(0x23E, biff5 ? 10 : 18);
        record.aehq(0x06B6 | (selected ? 0x0200 : 0) | (wls.Sheets.activeItem == this ? 0x0400 : 0));
        record.aehq(0);
        record.aehq(0);
        if (biff5)
        {
            record.aehp(0);
        }
        else
        {
            record.aehp(64);
            record.aehq(0);
            record.aehq(0);
            record.aehp(0);
        }
        writer.ahmm(record);

        foreach (int row in cells.GetRows())
        {
            foreach (Cell cell in cells.GetCells(row))
            {
                if (!biff5 && cell.IsShared() && cell.CanWrite())
                {
                    cell.WriteMergeArea(writer, encoding, this);
                }
            }
        }

        record = writer.hrl(4);
        record.aehp(0x0A, 0);
        writer.ahmm(record);
    }
}
