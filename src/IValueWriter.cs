/*
 * Appends int, long, float, double or default values; SetOrder and SetFlags take int settings.
 */
using System;
using System.Collections;

internal interface IValueWriter
{
    void Append(int value);
    void SetOrder(int order);
    void SetFlags(int flags);
    void AppendLong(long value);
    void AppendFloat(float value);
    void AppendDouble(double value);
    void AppendDefault();
}
