/*
 * Writes a PDF to a stream in three steps. The constructor writes the header, and each WriteStream
 * call parses a source stream, loads its objects through an ObjectTable and appends them.
 * WriteTrailer then writes the closing text, the cross-reference rows and the trailer. The offset,
 * objectCount, offsets and pageObjects fields carry state across these calls, so WriteTrailer must
 * come last: it closes its StreamWriter, which closes the underlying stream. Progress values from
 * the reader and the table are forwarded to handlers added through AddHandler.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Threading;

internal sealed class PdfWriter3
{
	public PdfWriter3(Stream A_1, string A_2)
	{
		// An empty A_2 falls back to a default class name before it is embedded in the comment
		// line after the version.
		if (A_2 == string.Empty)
		{
			A_2 = "stage.linearized";
		}
		A_2 = "Stage file that was linearized by class '" + A_2;
		// The no-op delegate means valueChanged starts non-null, so RaiseValueChanged can invoke
		// it without a check.
		this.valueChanged = new ValueChangedHandler(this.DefaultHandler);
		this.offsets = new ArrayList();
		this.pageObjects = new ArrayList();
		this.stream = A_1;
		StreamWriter streamWriter = new StreamWriter(this.stream);
		streamWriter.Write("%PDF-1.3\n%" + A_2 + "\n");
		// Flushing here puts the text header on the stream before the fixed seven-byte sequence
		// written directly below.
		streamWriter.Flush();
		byte[] array = new byte[7];
		array[0] = 37;
		array[1] = 226;
		array[2] = 227;
		array[3] = 207;
		array[4] = 211;
		array[5] = 13;
		array[6] = 10;
		this.stream.Write(array, 0, array.Length);
		this.stream.Flush();
	}

	private void DefaultHandler(int A_1, int A_2)
	{
	}

	/// <summary>
	/// This is a lock-free add. If another thread replaced the delegate between the read and the
	/// exchange, CompareExchange returns that newer value and the combine is retried on it.
	/// </summary>
	public void AddHandler(ValueChangedHandler A_1)
	{
		ValueChangedHandler handler = this.valueChanged;
		for (;;)
		{
			ValueChangedHandler original = handler;
			ValueChangedHandler combined = (ValueChangedHandler)Delegate.Combine(original, A_1);
			handler = Interlocked.CompareExchange<ValueChangedHandler>(ref this.valueChanged, combined, original);
			if (handler == original)
			{
				break;
			}
		}
	}

	public void RemoveHandler(ValueChangedHandler A_1)
	{
		ValueChangedHandler handler = this.valueChanged;
		for (;;)
		{
			ValueChangedHandler original = handler;
			ValueChangedHandler reduced = (ValueChangedHandler)Delegate.Remove(original, A_1);
			handler = Interlocked.CompareExchange<ValueChangedHandler>(ref this.valueChanged, reduced, original);
			if (handler == original)
			{
				break;
			}
		}
	}

	public void WriteStream(Stream A_1, int[] A_2)
	{
		PdfFileReader reader = new PdfFileReader(A_1);
		reader.SetHandler(new ValueChangedHandler(this.RaiseValueChanged));
		reader.Parse();
		ObjectTable table = new ObjectTable();
		table.SetHandler(new ValueChangedHandler(this.RaiseValueChanged));
		// The table receives the current objectCount, which WriteObjects then raises by one for
		// each object written.
		table.Load(reader, A_2, this.objectCount);
		this.WriteObjects(table);
	}

	private void WriteObjects(ObjectTable A_1)
	{
		foreach (int key in A_1.PageNumbers)
		{
			this.pageObjects.Add(A_1.PageMap[key]);
		}
		ArrayList arrayList = new ArrayList();
		foreach (PdfObject value in A_1.Objects.Values)
		{
			arrayList.Add(value);
		}
		// Objects are written in ObjectComparer order. Before each write the running offset is
		// recorded, and afterwards it is advanced by the byte count that WriteTo returns.
		arrayList.Sort(new ObjectComparer());
		foreach (PdfObject pdfObject in arrayList)
		{
			this.offsets.Add(this.offset);
			this.offset += pdfObject.WriteTo(this.stream);
			this.objectCount++;
		}
	}

	public void WriteTrailer()
	{
		StreamWriter streamWriter = new StreamWriter(this.stream);
		string text = string.Empty;
		text = ">>\nendobj\n";
		text += "%Startpage  : 1\n";
		text += "%Pagecount : 1\n";
		text += "%Filelength: 1\n";
		text += "trailer\n";
		// Inserting at 0 and then at 1 puts the starts of the two text blocks ahead of all object
		// offsets in the cross-reference rows.
		this.offsets.Insert(0, this.offset);
		this.offset += (long)text.Length;
		streamWriter.Write(text);
		string text2 = string.Empty;
		text2 += "1\t0 obj";
		text2 += "\n";
		text2 += StringTable.GetString2(1268178078);
		text2 = text2 + "<< /Length\t62\t/N\t" + this.pageObjects.Count.ToString() + "\t/Length1\t";
		text2 += "/First\t";
		foreach (int num in this.pageObjects)
		{
			text2 = text2 + num.ToString() + " ";
		}
		text2 += ">>";
		text2 += "\n";
		text2 += "stream\n";
		this.offsets.Insert(1, this.offset);
		this.offset += (long)text2.Length;
		streamWriter.Write(text2);
		streamWriter.Write("QPDF\n");
		streamWriter.Write("100 " + this.objectCount.ToString() + " 0\n");
		streamWriter.Write("2 1\n");
		// Each recorded offset is written plus one and zero-padded to ten digits: an offset of 15
		// becomes 0000000016.
		foreach (long num2 in this.offsets)
		{
			StreamWriter streamWriter2 = streamWriter;
			long value = num2 + 1L;
			streamWriter2.Write(value.ToString("D10") + " 00000 n \n");
		}
		streamWriter.Write("0 1\n");
		streamWriter.Write("0000000000 65535 f \n");
		streamWriter.Write(this.objectCount.ToString() + " 1\n");
		streamWriter.Write("trailer\n");
		streamWriter.Write("<<\n");
		streamWriter.Write("/L\t\t/Size\t1\n");
		StreamWriter streamWriter3 = streamWriter;
		long value2 = this.offset + 1L;
		streamWriter3.Write(value2.ToString() + " 0 R\n");
		streamWriter.Write(">>\n");
		streamWriter.Flush();
		streamWriter.Close();
	}

	private void RaiseValueChanged(int A_1, int A_2)
	{
		this.valueChanged(A_1, A_2);
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ValueChangedHandler valueChanged;

	private Stream stream;

	private long offset = 15L;

	private int objectCount = 3;

	private ArrayList pageObjects;

	private ArrayList offsets;
}
