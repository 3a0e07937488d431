/*
 * A float matrix whose values live in one flat array. The sizing constructor stores its four
 * arguments into ykn through ykq and allocates columns times rows values. The copy constructor
 * builds a compact copy row by row.
 */
using System;

internal sealed class SubMatrixViewFloat : IMatrixOperand
{
    private float[] values;

    public SubMatrixViewFloat()
    {
    }

    public SubMatrixViewFloat(int rowOffset, int columnOffset, int columns, int rows)
    {
        ykn = rowOffset;
        yko = columnOffset;
        ykp = columns;
        ykq = rows;
        // With ykr at 0 and yks equal to the column count, rows sit back to back in values.
        ykr = 0;
        yks = columns;
        values = new float[columns * rows];
    }

    public SubMatrixViewFloat(SubMatrixViewFloat other)
    {
        ykn = other.ykn;
        yko = other.yko;
        ykp = other.ykp;
        ykq = other.ykq;
        ykr = 0;
        yks = ykp;
        values = new float[ykp * ykq];
        for (int row = 0; row < ykq; row++) {
            // Each row is read using the source's yks as the step, so a source with wider rows is
            // copied down to a tight array. For example, with 3 columns and a source yks of 5, row
            // 2 is read from index 10 and written at index 6.
            Array.Copy(other.values, row * other.yks, values, row * yks, ykp);
        }
    }

    public override int Kind
    {
        get
        {
            return 4;
        }
    }

    public override object Payload
    {
        get
        {
            object payload = values;
            return payload;
        }
        set
        {
            // Setting anything other than a float array throws InvalidCastException.
            values = (float[])value;
        }
    }

    public float[] Values()
    {
        float[] result = values;
        return result;
    }

    public void Values(float[] newValues)
    {
        values = newValues;
    }

    public override string ToString()
    {
        string text = base.ToString();
        bool hasValues = values != null;
        if (hasValues) {
            // The value count is appended only when an array is present.
            text = text + StringTable.GetString2(1267892923) + values.Length.ToString() + StringTable.GetString2(1267892918);
        }

        return text;
    }
}
