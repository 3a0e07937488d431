using System.IO;

internal sealed class ArmorWriter : DocumentWriterBase
{
	public ArmorWriter()
	{
	}

	public void WriteDocument(DocumentModel A_0, Stream A_1, ExportOptions A_2)
	{
		TextExportOptions options = (TextExportOptions)A_2;
		// Flushes without disposing the writer, so the caller's stream stays open.
		StreamWriter streamWriter = new StreamWriter(A_1, options.GetEncoding());
		streamWriter.Write(A_0.sqt().ToText(options.GetFormat(), false, false, false, false));
		streamWriter.Flush();
	}
}
