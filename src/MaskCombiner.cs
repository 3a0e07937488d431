internal sealed class MaskCombiner : dyo
{
	public MaskCombiner()
	{
	}

	public LayoutResult ApplyMask(LayoutResult point, BigNumber scalar, ts context)
	{
		BigNumber tripled = scalar.Multiply(BigNumber.Three);
		LayoutResult negated = point.__n9f4fb6172d437f6a6c17cb41();
		LayoutResult result = point;
		// Scans from the second-highest bit of the tripled scalar down to bit 1, doubling each
		// step and adding the point or its negation where the two bit patterns differ.
		int bit = tripled.BitLength() - 2;
		while (bit > 0)
		{
			result = result.__n24b39763cd46290fb151712c();
			bool tripledBit = tripled.TestBit(bit);
			bool scalarBit = scalar.TestBit(bit);
			// Where the tripled bit is set the point is added, otherwise its negation is
			// subtracted in effect.
			if (tripledBit != scalarBit)
			{
				result = result.__n9f4fb6172d437f6a6c17cb41(tripledBit ? point : negated);
			}
			bit--;
		}
		return result;
	}
}
