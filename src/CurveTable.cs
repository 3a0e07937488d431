/*
 * Builds a table of count 16-bit entries by reading the source curve at evenly spaced positions,
 * interpolating linearly between the two nearest samples, then scaling and rounding each result to
 * the nearest integer.
 */
using System;

internal sealed class CurveTable : LookupTable16
{
  public CurveTable(SourceStream2 source, int count, int scale)
    : base(source, count, scale)
  {
    int index;
    double position;
    int lower;
    double lowerBound;
    double upperBound;
    int upper;
    double lowerValue;
    // Spacing maps entry 0 to sample 0 and entry count-1 to sample vcj-1; for example, vcj=5 and
    // count=9 give a step of 0.5.
    double step = ((double) source.vcj - 1.0) / ((double) count - 1.0);
    for (index = 0; index < count; ++index)
    {
      position = (double) index * step;
      lowerBound = Math.Floor(position);
      lower = (int) lowerBound;
      upperBound = Math.Ceiling(position);
      upper = (int) upperBound;
      double value;
      if (lower == upper)
      {
        value = SourceStream2.rjx(source.ajft(lower));
      }
      else
      {
        lowerValue = SourceStream2.rjx(source.ajft(lower));
        value = SourceStream2.rjx(source.ajft(upper));
        value = lowerValue + (value - lowerValue) * (position - lowerBound);
      }
      this.xih[index] = (short) Math.Floor(value * (double) scale + 0.5);
    }
  }
}
