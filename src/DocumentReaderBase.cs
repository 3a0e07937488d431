/*
 * Reads a stream into a document and lists its entries under a path.
 */
using System.Collections.Generic;
using System.IO;

internal interface DocumentReaderBase
{
    DocumentModel ReadDocument(Stream input, ContentHandler handler);
    IEnumerable<TreeNode> ReadEntries(DocumentModel document, string path, ContentHandler handler);
}
