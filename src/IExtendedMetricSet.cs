/*
 * Adds ScanValue to IMetricSet for an int, plus two variants that take a sample block and a value.
 */
using System;
using System.Collections;
using System.IO;

internal interface IExtendedMetricSet : IMetricSet
{
    int ScanValue(int value);
    IMatrixOperand ScanValue(IMatrixOperand operand, int value);
    IMatrixOperand ScanValueAlt(IMatrixOperand operand, int value);
}
