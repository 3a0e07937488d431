/*
 * Writes records given a LayerPainter, a RecordContext and a list of ColorImage objects.
 */
using System.Collections.Generic;

internal interface IRecordWriter
{
	void WriteRecords(LayerPainter p0, RecordContext p1, List<ColorImage> p2);
}
