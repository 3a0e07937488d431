/// <summary>
/// Walks the bits of three times scalar from the second highest down to bit 1, applying Reverse at
/// each and, where that bit differs from scalar's, UnionWith point or its Complement.
/// </summary>
internal sealed class MaskCombiner : IElementFormatter
{
	public MaskCombiner()
	{
	}

	public LayoutResult ApplyFormat(LayoutResult point, BigNumber scalar, FontListBase context)
	{
		BigNumber tripled = scalar.Multiply(BigNumber.Three);
		LayoutResult negated = point.Complement();
		LayoutResult result = point;
		int bit = tripled.BitLength() - 2;
		while (bit > 0)
		{
			result = result.Reverse();
			bool tripledBit = tripled.TestBit(bit);
			bool scalarBit = scalar.TestBit(bit);
			if (tripledBit != scalarBit)
			{
				result = result.UnionWith(tripledBit ? point : negated);
			}
			bit--;
		}
		return result;
	}
}
