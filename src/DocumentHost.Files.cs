using System;
using System.IO;

/// <summary>
/// The workbook as a file (IFileHandler): it opens .xls files (WorkbookReader) from a path or a
/// stream, with or without a password, saves them (WorkbookWriter), starts anew and closes. Each
/// open first empties the workbook; one that fails leaves it empty and reports false.
/// </summary>
internal sealed partial class DocumentHost : IFileHandler
{
    private ImportSource referenceStyle = ImportSource.xlA1;

    /// <summary>The reference style (A1 or R1C1) the workbook was given.</summary>
    public ImportSource GetReferenceStyle()
    {
        return referenceStyle;
    }

    /// <summary>A new workbook: empty, with one sheet.</summary>
    public void Initialize()
    {
        Clear();
        sheets.AddItem();
    }

    /// <summary>Opens the workbook file at path.</summary>
    public bool Check(string path)
    {
        return CheckWithKey(path, null);
    }

    /// <summary>Opens the workbook file in stream.</summary>
    public bool Check(Stream stream)
    {
        return Open(stream, null, null);
    }

    /// <summary>Opens the workbook file at path, encrypted with password.</summary>
    public bool CheckWithKey(string path, string password)
    {
        return OpenFile(path, password, null);
    }

    /// <summary>Opens the workbook file in stream, encrypted with password.</summary>
    public bool CheckWithKey(Stream stream, string password)
    {
        return Open(stream, password, null);
    }

    private bool OpenFile(string path, string password, BiffVersion? version)
    {
        Stream stream;
        try
        {
            stream = File.OpenRead(path);
        }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
        {
            Clear();
            return false;
        }
        using (stream)
        {
            return Open(stream, password, version);
        }
    }

    private bool Open(Stream stream, string password, BiffVersion? version)
    {
        Clear();
        int status;
        try
        {
            status = WorkbookReader.Read(this, stream, password, version);
        }
        catch (Exception)
        {
            // A damaged file (a record or a compound-file structure that ends early) is no
            // workbook.
            status = -1;
        }
        if (status != 1)
        {
            Clear();
        }
        return status == 1;
    }

    /// <summary>Saves the workbook into stream as an .xls file.</summary>
    public void Save(Stream stream)
    {
        WorkbookWriter.Write(this, stream);
    }

    /// <summary>Sets the reference style (A1 or R1C1) of the workbook.</summary>
    public void Load(ImportSource source)
    {
        referenceStyle = source;
    }

    /// <summary>Starts a new workbook, as Initialize.</summary>
    public void Reset()
    {
        Initialize();
    }

    /// <summary>Empties the workbook: no sheets, strings, formats, names or date system.</summary>
    public void Clear()
    {
        while (sheets.GetCount() > 0)
        {
            sheets.RemoveAt(sheets.GetCount());
        }
        while (names.Count > 0)
        {
            names[names.Count].Delete();
        }
        aeah = new SymbolTable();
        aeai = new CellFormats();
        aeal = 0;
        Protection = 0;
    }

    public bool Load(Stream stream)
    {
        return Check(stream);
    }

    /// <summary>Opens a workbook file of that format only (BIFF5 or BIFF8).</summary>
    public bool Load(Stream stream, BiffVersion version)
    {
        return Open(stream, null, version);
    }

    public bool Load(string path, BiffVersion version)
    {
        return OpenFile(path, null, version);
    }

    public bool Load(string path, string password)
    {
        return CheckWithKey(path, password);
    }

    public bool Load(Stream stream, string password)
    {
        return CheckWithKey(stream, password);
    }

    /// <summary>
    /// Closes the workbook: it is emptied, and the evaluator built for its formulas is let go.
    /// </summary>
    public void Finish()
    {
        Clear();
        evaluator = null;
    }
}
