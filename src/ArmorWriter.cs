using System.IO;
using System.Text;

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
		streamWriter.Write(Wrap(A_0.sqt().ToText(options.GetFormat(), false, false, false, false), options.GetLineLength()));
		streamWriter.Flush();
	}

	/// <summary>
	/// Breaks each line longer than lineLength at the last space that keeps it within the
	/// length (the space is dropped), or, for a word longer than the line, within the word.
	/// </summary>
	internal static string Wrap(string text, int lineLength)
	{
		if (lineLength <= 0)
			return text;
		StringBuilder result = new StringBuilder(text.Length);
		int start = 0;
		while (start < text.Length)
		{
			int end = text.IndexOf('\n', start);
			int next = end < 0 ? text.Length : end + 1;
			int stop = end < 0 ? text.Length : (end > start && text[end - 1] == '\r' ? end - 1 : end);
			string line = text.Substring(start, stop - start);
			while (line.Length > lineLength)
			{
				int cut = line.LastIndexOf(' ', lineLength);
				if (cut <= 0)
				{
					result.Append(line, 0, lineLength).Append(System.Environment.NewLine);
					line = line.Substring(lineLength);
				}
				else
				{
					result.Append(line, 0, cut).Append(System.Environment.NewLine);
					line = line.Substring(cut + 1);
				}
			}
			result.Append(line).Append(text, stop, next - stop);
			start = next;
		}
		return result.ToString();
	}
}
