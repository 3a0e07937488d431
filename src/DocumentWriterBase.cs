/*
 * Writes a document to an output stream using the given export options.
 */
using System.IO;

internal interface DocumentWriterBase
{
    void WriteDocument(DocumentModel document, Stream output, ExportOptions options);
}
