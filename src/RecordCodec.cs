/// <summary>
/// Reads and writes a record holding a join type, flags, a count
/// and two condition values with their optional texts.
/// </summary>
internal sealed class RecordCodec
{
    #region Fields

    private Device m_header;

    // join type (bits 0-1 of the flags)
    private byte m_joinType;

    // bits 4-5 of the flags
    private byte m_topFlags;

    // bits 7-15 of the flags
    private ushort m_topCount;

    private ValueCell m_firstValue;

    private ValueCell m_secondValue;

    #endregion Fields

    #region Constructors

    /// <summary>
    /// Constructor 
    /// </summary>
    public RecordCodec()
    {
        m_header = null;
        m_firstValue = null;
        m_secondValue = null;
        m_joinType = 0;
        m_topFlags = 0;
        // The count defaults to 10. BuildRecord writes it only for Biff8 and only when m_topFlags
        // is nonzero, so the default is never written while the top flags are clear.
        m_topCount = 10;
    }

    #endregion Constructors

    #region Public Methods

    /// <summary>
    /// Builds the record, or returns null when nothing is set
    /// </summary>
    /// <param name="index">index written after the size</param>
    /// <param name="version">file version to write for</param>
    public RecordBuilder BuildRecord(int index, BiffVersion version)
    {
        // Only m_topFlags and the first value are checked. A record whose only content is the
        // second value is therefore not built.
        if (!HasAnyValue())
            return null;

        // The 24 bytes cover the index, the flags and the two 10-byte values; any condition text
        // is added on top. For example, a type-6 value with text "abc" adds 3 bytes for Biff5, and
        // for other versions 7 bytes (one flag byte plus two bytes per character).
        int size = 24;
        if (m_firstValue != null && m_firstValue.olc() == 6)
        {
            string text = (string)m_firstValue.aiwk();
            if (version == BiffVersion.Biff5)
                size += text.Length;
            else
                size += 1 + text.Length * 2;
        }

        if (m_secondValue != null && m_secondValue.olc() == 6)
        {
            string text = (string)m_secondValue.aiwk();
            if (version == BiffVersion.Biff5)
                size += text.Length;
            else
                size += 1 + text.Length * 2;
        }

        // The buffer has 4 more bytes than size because the record id 158 and the size itself are
        // written before the counted data.
        RecordBuilder record = new RecordBuilder(4 + size);
        record.aehq(158);
        record.aehq(size);
        record.aehq(index);

        ushort flags = 0;
        ushort firstSimple = 0;
        ushort secondSimple = 0;
        // The join type fills bits 0-1. Bits 2 and 3 are set for the first and second value when
        // that value has a nonzero type and operator code 2.
        flags |= m_joinType;

        if (m_firstValue != null && m_firstValue.olc() != 0 && m_firstValue.old() == 2)
            firstSimple = 1;

        if (m_secondValue != null && m_secondValue.olc() != 0 && m_secondValue.old() == 2)
            secondSimple = 1;

        flags |= (ushort)(firstSimple << 2 | secondSimple << 3);

        // For Biff8, the top flags go into bits 4-5 and the count into bits 7-15. For example,
        // count 10 gives 10 << 7 = 0x500; the 0xFF80 mask drops any count bits above 15.
        if (version == BiffVersion.Biff8)
        {
            flags |= (ushort)(m_topFlags << 4);
            if (m_topFlags != 0)
                flags |= (ushort)(m_topCount << 7 & 0xFF80);
        }

        record.aehp(flags);
        // Both 10-byte values are written before either text, so the texts start at offset 24 of
        // the data. ReadRecord depends on this order.
        WriteValue(record, m_firstValue);
        WriteValue(record, m_secondValue);
        WriteValueText(record, m_firstValue, version);
        WriteValueText(record, m_secondValue, version);
        return record;
    }

    /// <summary>
    /// Is anything set in this object ?
    /// </summary>
    public bool HasAnyValue()
    {
        // Nonzero top flags alone make the record worth writing. Otherwise a first value with a
        // nonzero type is needed.
        bool result = m_topFlags != 0;
        if (!result && m_firstValue != null)
            result = m_firstValue.olc() != 0;

        return result;
    }

    public Device GetHeader()
    {
        return m_header;
    }

    public void SetHeader(Device header)
    {
        m_header = header;
    }

    /// <summary>
    /// Reads the flags, both values and their texts from the record
    /// </summary>
    /// <param name="reader">record data</param>
    /// <param name="version">version of the file</param>
    /// <returns>always 1</returns>
    internal int ReadRecord(RecordBuilder reader, ushort version)
    {
        uint off, firstLength, secondLength;

        // The flags are read at offset 2, after the index. For example, flags 0x0531 give join
        // type 1, top flags 3 and count (0x0500 >> 7) = 10.
        ushort flags = reader.alwn(2);
        m_joinType = (byte)(flags & 3);
        m_topFlags = (byte)(flags >> 4 & 3);
        m_topCount = (ushort)((flags & 0xFF80) >> 7);

        m_firstValue = null;
        m_secondValue = null;
        // The first value sits at offset 4 and the second at 14. After both are read, off is 24,
        // where the texts begin.
        off = 4;

        m_firstValue = ReadValue(reader, off, version);
        off += 10;

        m_secondValue = ReadValue(reader, off, version);
        off += 10;

        string firstText, secondText;

        if (m_firstValue.olc() == 6)
        {
            // For a type-6 value, ReadValue has stored the text length rather than the text. That
            // length decides how many bytes are consumed here.
            firstLength = (uint)m_firstValue.aiwk();
            // Version 0x500 stores one byte per character with no flag byte. Other versions have a
            // flag byte, where 1 means two bytes per character. For example, length 3 with flag 1
            // reads 6 bytes and advances off by 7.
            if (version == 0x500)
            {
                // stored as single-byte characters
                firstText = reader.alwk(off, firstLength);
                off += firstLength;
            }
            else
            {
                // one flag byte, then the characters
                if (reader.alwd(off) == 0x1)
                {
                    firstText = reader.aehr(off + 0x1, firstLength * 0x2);
                    off += 1 + firstLength * 0x2;
                }
                else
                {
                    firstText = reader.alwk(off + 0x1, firstLength);
                    off += 0x1 + firstLength;
                }
            }

            // The decoded text is handed back to the value through olc, in place of the length
            // that ReadValue stored.
            m_firstValue.olc(firstText);
        }

        if (m_secondValue.olc() == 6)
        {
            // The same decoding as for the first text, continuing from the offset where the first
            // text ended.
            secondLength = (uint)m_secondValue.aiwk();
            if (version == 0x500)
            {
                // stored as single-byte characters
                secondText = reader.alwk(off, secondLength);
                off += secondLength;
            }
            else
            {
                // one flag byte, then the characters
                if (reader.alwd(off) == 0x1)
                {
                    secondText = reader.aehr(off + 0x1, secondLength * 0x2);
                    off += 1 + secondLength * 0x2;
                }
                else
                {
                    secondText = reader.alwk(off + 0x1, secondLength);
                    off += 1 + secondLength;
                }
            }

            m_secondValue.olc(secondText);
        }

        return 1;
    }

    #endregion Public Methods

    #region Private Methods

    /// <summary>
    /// A null value is written as zero fields so that the second value and the texts keep their
    /// positions. Types 1, 3, 5 and 7 get only their type and operator codes.
    /// </summary>
    private void WriteValue(RecordBuilder record, ValueCell value)
    {
        if (value != null)
        {
            record.aehp(value.olc());
            record.aehp(value.old());

            switch (value.olc())
            {
                case 0:
                case 12:
                case 14:
                    record.aehp(0);
                    record.aehp(0);
                    break;
                case 2:
                    uint number = (uint)value.aiwk();
                    record.aehq(number);
                    record.aehp(0);
                    break;
                case 4:
                    record.aehp((double)value.aiwk());
                    break;
                // For text, only the length byte is written here. The characters follow later
                // through WriteValueText, once both values are written.
                case 6:
                    record.aehp(0);
                    string text = (string)value.aiwk();
                    record.aehp((byte)text.Length);
                    record.aehq(0);
                    record.aehp((byte)0);
                    break;
                case 8:
                    record.aehp((byte)0);
                    record.aehp((byte)value.aiwk());
                    record.aehp(0);
                    record.aehq(0);
                    break;
                case 1:
                    break;
                case 3:
                    break;
                case 5:
                    break;
                case 7:
                    break;
            }
        }
        else
        {
            record.aehp(0);
            record.aehp(0);
            record.aehq(0);
        }
    }

    /// <summary>
    /// For non-Biff5 files the flag byte is always 1, so the text is written as two-byte
    /// characters. This matches the 1 + length * 2 that BuildRecord adds to the size.
    /// </summary>
    private void WriteValueText(RecordBuilder record, ValueCell value, BiffVersion version)
    {
        if (value != null && value.olc() == 6)
        {
            string text = (string)value.aiwk();
            if (version == BiffVersion.Biff5)
            {
                record.alvz(text);
            }
            else
            {
                record.aehp((byte)1);
                record.aehq(text);
            }
        }
    }

    /// <summary>
    /// Reads the 10-byte value at the given offset
    /// </summary>
    private ValueCell ReadValue(RecordBuilder reader, uint offset, ushort version)
    {
        uint number;
        object objValue;
        byte valueType, valueOperator;

        // The first two bytes hold the type and the operator. Where the data sits depends on the
        // type: a uint at offset+2 for type 2, a double at offset+2 for type 4, the text length
        // byte at offset+6 for type 6, and a single byte at offset+3 for type 8. Any other type
        // keeps the boxed uint 0.
        valueType = reader.alwd(offset);
        valueOperator = reader.alwd(offset + 1);

        number = 0;
        objValue = number;

        double dbl;
        switch (valueType)
        {
            case 0:
            case 12:
            case 14:
                number = 0;
                objValue = number;
                break;
            case 2:
                number = reader.alwf(offset + 2);
                objValue = number;
                break;
            case 4:
                dbl = reader.alwe(offset + 2);
                objValue = dbl;
                break;
            case 6:
                number = reader.alwd(offset + 2 + 4);
                objValue = number;
                break;
            case 8:
                number = reader.alwd(offset + 2 + 1);
                objValue = number;
                break;
            case 1:
                break;
            case 3:
                break;
            case 5:
                break;
            case 7:
                break;
        }

        ValueCell cell = new ValueCell(valueType, valueOperator, objValue);

        return cell;
    }

    #endregion Private Methods
}
