internal static partial class ChartFactory
{
    /// <summary>
    /// An Extended preset: a table style on the document's default table style (kind 24), as every
    /// preset starts, with no settings of its own. CreateStyle gives it the kind's display name.
    /// </summary>
    private static IChart CreateExtendedStyle(DocumentModel document)
    {
        // The table's name comes from the string table by its key.
        TableElement table = new TableElement(StringTable.GetString2(1268186599));
        // The default table style of kind 24 is fetched through alqm().adlo and cast to
        // TableElement, so adlo must return a TableElement here or the cast throws
        // InvalidCastException.
        table.AddChild((TableElement)document.alqm().adlo((ChartElementKind)24));
        // The table is returned as an IChart, which TableElement implements.
        return table;
    }

    /// <summary>
    /// This method and the 26 after it, to the end of the file, all return
    /// CreateExtendedStyle(document) unchanged and differ only in name.
    /// </summary>
    private static IChart nrt(DocumentModel document)
    {
        return ChartFactory.CreateExtendedStyle(document);
    }

    private static IChart nru(DocumentModel document)
    {
        return ChartFactory.CreateExtendedStyle(document);
    }

    private static IChart nrv(DocumentModel document)
    {
        return ChartFactory.CreateExtendedStyle(document);
    }

    private static IChart nrw(DocumentModel document)
    {
        return ChartFactory.CreateExtendedStyle(document);
    }

    private static IChart nrx(DocumentModel document)
    {
        return ChartFactory.CreateExtendedStyle(document);
    }

    private static IChart nry(DocumentModel document)
    {
        return ChartFactory.CreateExtendedStyle(document);
    }

    private static IChart nrz(DocumentModel document)
    {
        return ChartFactory.CreateExtendedStyle(document);
    }

    /// <summary>
    /// Every call builds a new TableElement, so a change made to the table of one preset does not
    /// reach the table of another.
    /// </summary>
    private static IChart nsa(DocumentModel document)
    {
        return ChartFactory.CreateExtendedStyle(document);
    }

    private static IChart nsb(DocumentModel document)
    {
        return ChartFactory.CreateExtendedStyle(document);
    }

    private static IChart nsc(DocumentModel document)
    {
        return ChartFactory.CreateExtendedStyle(document);
    }

    private static IChart nsd(DocumentModel document)
    {
        return ChartFactory.CreateExtendedStyle(document);
    }

    private static IChart nse(DocumentModel document)
    {
        return ChartFactory.CreateExtendedStyle(document);
    }

    private static IChart nsf(DocumentModel document)
    {
        return ChartFactory.CreateExtendedStyle(document);
    }

    /// <summary>
    /// The document is passed on as it is; nothing is cached between calls.
    /// </summary>
    private static IChart nsg(DocumentModel document)
    {
        return ChartFactory.CreateExtendedStyle(document);
    }

    private static IChart nsh(DocumentModel document)
    {
        return ChartFactory.CreateExtendedStyle(document);
    }

    private static IChart nsi(DocumentModel document)
    {
        return ChartFactory.CreateExtendedStyle(document);
    }

    private static IChart nsj(DocumentModel document)
    {
        return ChartFactory.CreateExtendedStyle(document);
    }

    private static IChart nsk(DocumentModel document)
    {
        return ChartFactory.CreateExtendedStyle(document);
    }

    private static IChart nsl(DocumentModel document)
    {
        return ChartFactory.CreateExtendedStyle(document);
    }

    private static IChart nsm(DocumentModel document)
    {
        return ChartFactory.CreateExtendedStyle(document);
    }

    private static IChart nsn(DocumentModel document)
    {
        return ChartFactory.CreateExtendedStyle(document);
    }

    /// <summary>
    /// Two calls with the same document give two separate tables, each holding the same default
    /// style as its child.
    /// </summary>
    private static IChart nso(DocumentModel document)
    {
        return ChartFactory.CreateExtendedStyle(document);
    }

    private static IChart nsp(DocumentModel document)
    {
        return ChartFactory.CreateExtendedStyle(document);
    }

    private static IChart nsq(DocumentModel document)
    {
        return ChartFactory.CreateExtendedStyle(document);
    }

    private static IChart nsr(DocumentModel document)
    {
        return ChartFactory.CreateExtendedStyle(document);
    }

    private static IChart nss(DocumentModel document)
    {
        return ChartFactory.CreateExtendedStyle(document);
    }

    /// <summary>
    /// The last of the forwarders; a null document reaches CreateExtendedStyle, where
    /// document.alqm() throws NullReferenceException.
    /// </summary>
    private static IChart nst(DocumentModel document)
    {
        return ChartFactory.CreateExtendedStyle(document);
    }
}
