using System;

/// <summary>
/// A block of int samples stored row by row (the int counterpart of SubMatrixViewFloat).
/// </summary>
internal sealed class SubMatrixView : IMatrixOperand
{
    private int[] values;

    public SubMatrixView()
    {
    }

    public SubMatrixView(int rowOffset, int columnOffset, int columns, int rows)
    {
        ykn = rowOffset;
        yko = columnOffset;
        ykp = columns;
        ykq = rows;
        ykr = 0;
        yks = columns;
        values = new int[columns * rows];
    }

    public override int Kind
    {
        get { return 3; }
    }

    public override object Payload
    {
        get { return values; }
        set { values = (int[])value; }
    }

    public int[] Values()
    {
        return values;
    }

    public void Values(int[] newValues)
    {
        values = newValues;
    }
}
