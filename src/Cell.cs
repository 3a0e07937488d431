/*
 * Holds one worksheet cell: its position, a format index, and content that is a string-table
 * index, a number, a boolean or a formula, tagged by kind. Writers go through SetValue,
 * SetStringIndex, SetSharedString or SetFormula, and each of them first calls ClearContent so that
 * an old string entry is released before a new one is taken. A cell can join a shared group. Only
 * the owner keeps the group's extent, and only the owner can be written or read. WriteTo sends
 * each kind to its own record writer.
 */
using System;
using System.Text;

internal sealed partial class Cell
{
	/// <summary>
	/// Zero-based position; SetPosition changes it without touching content.
	/// </summary>
	private int row;

	private int column;

	/// <summary>
	/// Zero means no format, and the record writers then emit format 0. Any other value is mapped
	/// through aeai before it is written.
	/// </summary>
	private int formatIndex;

	private Formula formula;

	/// <summary>
	/// Meaningful only while kind is String; ClearContent sets it to -1 after releasing the entry.
	/// </summary>
	private int stringIndex;

	/// <summary>
	/// Backs the Number, Double and Boolean kinds; Boolean stores 1.0 or 0.0.
	/// </summary>
	private double number;

	private CellKind kind;

	/// <summary>
	/// Null when not shared; the owner points to itself, and other members point to the owner.
	/// </summary>
	private Cell sharedOwner;

	/// <summary>
	/// Only the owner holds nonzero extents; JoinShared stores 0 for the other members.
	/// </summary>
	private int sharedRows;

	private int sharedColumns;

	public int Row => row;

	public Cell(int row, int column)
	{
		this.row = row;
		this.column = column;
		sharedOwner = null;
		formula = null;
		formatIndex = 0;
		kind = CellKind.Empty;
	}

	public int GetColumn()
	{
		return column;
	}

	public void SetPosition(int row, int column)
	{
		this.row = row;
		this.column = column;
	}

	internal int GetValueIndex()
	{
		return stringIndex;
	}

	/// <summary>
	/// A cell that is not shared, or the owner of its group, passes; other group members are
	/// read-only here.
	/// </summary>
	public bool CanWrite()
	{
		return !IsShared() || this == sharedOwner;
	}

	/// <summary>
	/// Requires IsShared to be true, because sharedOwner is dereferenced without a check.
	/// </summary>
	public int GetSharedRow()
	{
		return sharedOwner.row;
	}

	/// <summary>
	/// Uses the owner's extent. Example: an owner at row 3 with sharedRows 2 gives last row 3 + 2 -
	/// 1 = 4.
	/// </summary>
	public int GetSharedLastRow()
	{
		return sharedOwner.row + sharedOwner.sharedRows - 1;
	}

	public int GetSharedColumn()
	{
		return sharedOwner.column;
	}

	public int GetSharedLastColumn()
	{
		return sharedOwner.column + sharedOwner.sharedColumns - 1;
	}

	private bool GetBoolean()
	{
		// Any positive number counts as true, not just 1.0.
		return number > 0.0;
	}

	private void SetBoolean(bool value)
	{
		if (value)
		{
			number = 1.0;
		}
		else
		{
			number = 0.0;
		}
		kind = CellKind.Boolean;
	}

	public Formula GetFormula()
	{
		return formula;
	}

	/// <summary>
	/// Does not check CanWrite. A null formula leaves the cell empty after the clear.
	/// </summary>
	public void SetFormula(Cell2 sheet, Formula value)
	{
		ClearContent(sheet);
		if (value != null)
		{
			formula = value;
			kind = CellKind.Formula;
		}
	}

	internal void SetSharedString(Cell2 sheet, TrackedString text)
	{
		if (CanWrite())
		{
			ClearContent(sheet);
			// Null or empty text leaves the cell empty, and no table entry is acquired.
			if (text != null && !text.IsEmpty())
			{
				stringIndex = sheet.wls.aeah.AcquireEntry(text);
				kind = CellKind.String;
			}
		}
	}

	public void SetStringIndex(Cell2 sheet, int index)
	{
		if (CanWrite())
		{
			ClearContent(sheet);
			// If RetainEntry refuses the index, the cell stays empty instead of pointing at it.
			if (sheet.wls.aeah.RetainEntry(index))
			{
				stringIndex = index;
				kind = CellKind.String;
			}
		}
	}

	/// <summary>
	/// Does nothing on read-only shared members. Otherwise it clears the old content and then
	/// dispatches on the runtime type code.
	/// </summary>
	public void SetValue(Cell2 sheet, object value)
	{
		if (!CanWrite())
		{
			return;
		}
		ClearContent(sheet);
		TypeCode typeCode = default(TypeCode);
		if (value == null)
		{
			typeCode = TypeCode.Empty;
		}
		else
		{
			Type type = value.GetType();
			typeCode = Type.GetTypeCode(type);
		}
		string text;
		switch (typeCode)
		{
		case TypeCode.SByte:
		case TypeCode.Byte:
		case TypeCode.Int16:
		case TypeCode.UInt16:
		case TypeCode.Int32:
		case TypeCode.UInt32:
		case TypeCode.Int64:
		case TypeCode.UInt64:
		case TypeCode.Single:
		case TypeCode.Double:
		case TypeCode.Decimal:
			kind = CellKind.Number;
			// All numeric types are widened to double, so large 64-bit or decimal values may lose
			// precision.
			number = System.Convert.ToDouble(value);
			return;
		case TypeCode.DateTime:
			kind = CellKind.Number;
			number = DocumentHelpers.DateToSerial((DateTime)value, sheet.wls.aeal != 0);
			return;
		case TypeCode.Char:
			text = ((char)value).ToString();
			break;
		case TypeCode.String:
			text = (string)value;
			break;
		case TypeCode.Empty:
			return;
		case TypeCode.Boolean:
			SetBoolean((bool)value);
			return;
		// StringBuilder is the only object type accepted; any other object throws.
		case TypeCode.Object:
			if (!(value is StringBuilder))
			{
				throw new Exception(string.Format(StringTable.GetString2(1268174539), typeCode));
			}
			text = (value as StringBuilder).ToString();
			break;
		default:
			throw new Exception(string.Format(StringTable.GetString2(1268174539), typeCode));
		}
		int length = text.Length;
		// The length limit is checked before formula parsing, so an over-long "=..." string also
		// throws.
		if (length > 65535)
		{
			throw new Exception(StringTable.GetString2(1268174587));
		}
		// A leading '=' is tried as a formula first. If parsing returns null, the text falls
		// through and is stored as a string, '=' included.
		if (length > 0 && text[0] == '=')
		{
			formula = sheet.wls.aeba(text.Substring(1), sheet.GetId(), false);
			if (formula != null)
			{
				kind = CellKind.Formula;
				return;
			}
		}
		// A leading apostrophe is dropped and forces string storage. Example: "'=A1" skips the
		// formula branch and stores "=A1". A lone "'" becomes empty, which makes the cell Empty.
		if (length > 0 && text[0] == '\'')
		{
			text = text.Remove(0, 1);
			length = text.Length;
		}
		if (length > 0)
		{
			kind = CellKind.String;
			stringIndex = sheet.wls.aeah.InternString(text);
		}
		else
		{
			kind = CellKind.Empty;
		}
	}

	public bool IsFormula()
	{
		return kind == CellKind.Formula;
	}

	public bool IsStringIndex()
	{
		return kind == CellKind.String;
	}

	public bool IsEmpty()
	{
		return kind == CellKind.Empty;
	}

	/// <summary>
	/// Shared non-owners report Success with a null value. Formulas are evaluated on each call, and
	/// their result code is passed through.
	/// </summary>
	internal EvalResult ReadValue(Cell2 sheet, out object value)
	{
		EvalResult result = EvalResult.Success;
		if (!CanWrite())
		{
			value = null;
			return result;
		}
		switch (kind)
		{
		case CellKind.String:
			value = sheet.wls.aeah[stringIndex].GetText();
			break;
		case CellKind.Number:
			value = number;
			break;
		case CellKind.Double:
			value = number;
			break;
		case CellKind.Empty:
			value = null;
			break;
		case CellKind.Formula:
			result = sheet.wls.aeba(sheet.GetPosition(), formula, row, column, out value);
			break;
		case CellKind.Boolean:
			value = GetBoolean();
			break;
		default:
			throw new Exception(StringTable.GetString2(1268174518));
		}
		return result;
	}

	/// <summary>
	/// Any non-success evaluation result becomes null, so errors cannot be told apart from empty
	/// here.
	/// </summary>
	public object GetValue(Cell2 sheet)
	{
		if (ReadValue(sheet, out object value) != EvalResult.Success)
		{
			value = null;
		}
		return value;
	}

	/// <summary>
	/// Formula cells use the aeba overload with the sheet id, unlike GetValue; all other kinds go
	/// through GetValue.
	/// </summary>
	public object GetDisplayValue(Cell2 sheet)
	{
		if (!CanWrite())
		{
			return null;
		}
		if (kind == CellKind.Formula)
		{
			return sheet.wls.aeba(formula, row, column, sheet.GetId());
		}
		return GetValue(sheet);
	}

	public void AssignValue(Cell2 sheet, object value)
	{
		SetValue(sheet, value);
	}

	/// <summary>
	/// Passes formatIndex to aeai.adft after clearing. The format index itself is not reset here.
	/// </summary>
	public void ReleaseShared(Cell2 sheet)
	{
		ClearContent(sheet);
		sheet.wls.aeai.adft(formatIndex);
	}

	/// <summary>
	/// Not gated by CanWrite. Number data is left in the field, but the kind becomes Empty, so it
	/// is no longer read.
	/// </summary>
	public void ClearContent(Cell2 sheet)
	{
		switch (kind)
		{
		case CellKind.String:
			sheet.wls.aeah.ReleaseEntry(stringIndex);
			stringIndex = -1;
			break;
		case CellKind.Formula:
			formula = null;
			break;
		}
		kind = CellKind.Empty;
	}

	/// <summary>
	/// Only the owner stores rows and columns. Members get 0, and the Get*Shared* methods read the
	/// extent through the owner.
	/// </summary>
	public void JoinShared(Cell owner, int rows, int columns)
	{
		sharedOwner = owner;
		if (this == owner)
		{
			sharedRows = rows;
			sharedColumns = columns;
		}
		else
		{
			sharedRows = 0;
			sharedColumns = 0;
		}
	}

	public void LeaveShared()
	{
		sharedOwner = null;
		sharedRows = 0;
		sharedColumns = 0;
	}

	public bool IsShared()
	{
		return sharedOwner != null;
	}

	public int GetSharedIndex()
	{
		return formatIndex;
	}

	public void SetSharedIndex(int index)
	{
		formatIndex = index;
	}

	private void WriteNumber(RecordWriter writer, BiffVersion version, Cell2 sheet)
	{
		// Nothing is written when sheet.wnf returns false for this position. In each record writer
		// here, the size given to hrl is 4 more than the length passed with the record id (18 and
		// 14).
		if (sheet.wnf(row, column))
		{
			int format = 0;
			if (formatIndex > 0)
			{
				format = sheet.wls.aeai.__nee5e0ea615cd51030783acb2(formatIndex);
			}
			double value = number;
			RecordBuilder record = writer.hrl(18);
			record.aehp(515, 14);
			record.aehq(row);
			record.aehq(column);
			record.aehq(format);
			record.aehp(value);
			writer.ahmm(record);
		}
	}

	private void WriteBoolean(RecordWriter writer, BiffVersion version, Cell2 sheet)
	{
		if (sheet.wnf(row, column))
		{
			int value = 0;
			if (formatIndex > 0)
			{
				value = sheet.wls.aeai.__nee5e0ea615cd51030783acb2(formatIndex);
			}
			RecordBuilder record = writer.hrl(12);
			record.aehp(517, 8);
			record.aehq(row);
			record.aehq(column);
			record.aehq(value);
			// The boolean byte is followed by a zero byte in a 12-byte buffer.
			record.aehp((byte)(GetBoolean() ? 1u : 0u));
			record.aehp((byte)0);
			writer.ahmm(record);
		}
	}

	public static void WriteBlankRecord(RecordWriter writer, BiffVersion version, Cell2 sheet, int row, int column, int formatIndex)
	{
		if (sheet.wnf(row, column))
		{
			int value = 0;
			if (formatIndex > 0)
			{
				value = sheet.wls.aeai.__nee5e0ea615cd51030783acb2(formatIndex);
			}
			RecordBuilder record = writer.hrl(10);
			record.aehp(513, 6);
			record.aehq(row);
			record.aehq(column);
			record.aehq(value);
			writer.ahmm(record);
		}
	}

	internal void WriteBlank(RecordWriter writer, BiffVersion version, Cell2 sheet)
	{
		WriteBlankRecord(writer, version, sheet, row, column, formatIndex);
	}

	private void WriteString(RecordWriter writer, BiffVersion version, Cell2 sheet)
	{
		if (!sheet.wnf(row, column))
		{
			return;
		}
		int format = 0;
		if (formatIndex > 0)
		{
			format = sheet.wls.aeai.__nee5e0ea615cd51030783acb2(formatIndex);
		}
		RecordBuilder record;
		// Biff5 writes the text inline and caps it at 255 characters. Other versions write only
		// the shared entry id, in a fixed 14-byte record.
		if (version == BiffVersion.Biff5)
		{
			TrackedString value = sheet.wls.aeah[stringIndex];
			int length = 0;
			string text = string.Empty;
			if (value != null)
			{
				text = value.GetText();
				length = text.Length;
			}
			if (length > 255)
			{
				length = 255;
				text = text.Substring(0, length);
			}
			// For the 5-character text "hello", the buffer is 17 and the stated length is 13.
			record = writer.hrl(12 + length);
			record.aehp(516, 8 + length);
			record.aehq(row);
			record.aehq(column);
			record.aehq(format);
			record.aehq(length);
			record.alvz(text);
		}
		else
		{
			record = writer.hrl(14);
			record.aehp(253, 10);
			record.aehq(row);
			record.aehq(column);
			record.aehq(format);
			record.aehp(sheet.wls.aeah.GetEntryId(stringIndex));
		}
		writer.ahmm(record);
	}

	private void WriteCell(RecordWriter writer, BiffVersion version, Cell2 sheet)
	{
		// Number and Double share one writer; a kind outside these cases writes nothing.
		switch (kind)
		{
		case CellKind.Empty:
			WriteBlank(writer, version, sheet);
			break;
		case CellKind.String:
			WriteString(writer, version, sheet);
			break;
		case CellKind.Number:
		case CellKind.Double:
			WriteNumber(writer, version, sheet);
			break;
		case CellKind.Formula:
			WriteFormula(writer, version, sheet);
			break;
		case CellKind.Boolean:
			WriteBoolean(writer, version, sheet);
			break;
		}
	}

	private void WriteFormula(RecordWriter writer, BiffVersion version, Cell2 sheet)
	{
		if (!sheet.wnf(row, column))
		{
			return;
		}
		int format = 0;
		if (formatIndex > 0)
		{
			format = sheet.wls.aeai.__nee5e0ea615cd51030783acb2(formatIndex);
		}
		// If building the formula bytes fails, no record is written for the cell at all.
		RecordBuilder formulaRecord = sheet.wls.aeba(version, formula, row, column, sheet.GetId(), 1);
		if (formulaRecord == null)
		{
			return;
		}
		double numberValue = 0.0;
		bool flag = false;
		string text = string.Empty;
		int errorCode = 0;
		EvalResult result = sheet.wls.aeba(sheet.GetPosition(), formula, row, column, out object value);
		// Encodes the cached result: 0 none, 1 number, 2 boolean, 3 the afwt case, 4 string, 5
		// error. An error result not in the list below leaves it at 0, and 0.0 is then written.
		int valueType = 0;
		if (result == EvalResult.Success)
		{
			if (ExpressionEvaluator.amfq(value, sheet.wls.aeal != 0))
			{
				valueType = 1;
				numberValue = System.Convert.ToDouble(ExpressionEvaluator.afws(value, sheet.wls.aeal != 0));
			}
			else if (ExpressionEvaluator.amfr(value))
			{
				valueType = 2;
				flag = System.Convert.ToBoolean(value);
			}
			else if (ExpressionEvaluator.afwt(value))
			{
				valueType = 3;
			}
			else if (ExpressionEvaluator.afwu(value))
			{
				valueType = 4;
				text = (string)value;
			}
		}
		else
		{
			switch (result)
			{
			case EvalResult.NullError:
			case EvalResult.DivisionByZero:
			case EvalResult.ValueError:
			case EvalResult.RefError:
			case EvalResult.NameError:
			case EvalResult.NumError:
			case EvalResult.NotAvailable:
				errorCode = (int)result;
				valueType = 5;
				break;
			}
		}
		RecordBuilder record = writer.hrl(24);
		// The stated length adds the size that formulaRecord.aehq() reports to the fixed 20.
		record.aehp(6, 20 + (int)formulaRecord.aehq());
		record.aehq(row);
		record.aehq(column);
		record.aehq(format);
		switch (valueType)
		{
		case 0:
			record.aehp(0.0);
			break;
		case 1:
			record.aehp(numberValue);
			break;
		case 2:
			record.aehq(1);
			record.aehp((byte)(flag ? 1u : 0u));
			record.aehq(0);
			record.aehp((byte)0);
			record.aehq(65535);
			break;
		case 3:
			// Biff5 has no distinct encoding for this case and writes 0.0 instead.
			if (version == BiffVersion.Biff5)
			{
				record.aehp(0.0);
				break;
			}
			record.aehq(3);
			record.aehp(0);
			record.aehq(65535);
			break;
		case 4:
			record.aehq(0);
			record.aehp(0);
			record.aehq(65535);
			break;
		case 5:
			record.aehq(2);
			record.aehp((byte)errorCode);
			record.aehp((byte)0);
			record.aehq(0);
			record.aehq(65535);
			break;
		}
		// Only a cell with no cached result gets 2 in this field; every cached result gets 0.
		if (valueType == 0)
		{
			record.aehq(2);
		}
		else
		{
			record.aehq(0);
		}
		record.aehq(0);
		record.aehq(0);
		writer.ahmm(record);
		// The formula bytes follow the fixed part. A string result additionally needs a trailing
		// string record after them.
		writer.ahmm(formulaRecord);
		if (valueType == 4)
		{
			WriteStringRecord(writer, version, text);
		}
	}

	private void WriteStringRecord(RecordWriter writer, BiffVersion version, string text)
	{
		text = DocumentHelpers.NormalizeNewlines(text);
		int length = text.Length;
		// Biff5 stores one byte per character; later versions add a flag byte and two bytes per
		// character. For "ab", that gives a buffer of 7 + 4 = 11 and a stated length of 3 + 4 = 7.
		RecordBuilder record = ((version != BiffVersion.Biff5) ? writer.hrl(7 + length * 2) : writer.hrl(6 + length));
		if (version == BiffVersion.Biff5)
		{
			record.aehp(519, 2 + length);
			record.aehq(length);
			record.alvz(text);
		}
		else
		{
			record.aehp(519, 3 + length * 2);
			record.aehq(length);
			record.aehp((byte)1);
			record.aehq(text);
		}
		writer.ahmm(record);
	}

	/// <summary>
	/// Uses this cell's own extent, so it is only meaningful on a group owner, where the extent is
	/// nonzero. The range is written as first row, last row, first column, last column.
	/// </summary>
	public void WriteMergeArea(RecordWriter writer, BiffVersion version, Cell2 sheet)
	{
		RecordBuilder record = writer.hrl(14);
		record.aehp(229, 10);
		record.aehq(1);
		record.aehq(row);
		record.aehq(row + sharedRows - 1);
		record.aehq(column);
		record.aehq(column + sharedColumns - 1);
		writer.ahmm(record);
	}

	public void WriteTo(RecordWriter writer, BiffVersion version, Cell2 sheet)
	{
		WriteCell(writer, version, sheet);
	}
}
