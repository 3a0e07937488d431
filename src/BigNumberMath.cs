/// <summary>
/// Random numbers for key generation.
/// </summary>
internal static class BigNumberMath
{
	/// <summary>
	/// A uniformly random value in [min, max], drawn by rejection from max - min's bit length.
	/// </summary>
	public static BigNumber CreateRandomInRange(BigNumber min, BigNumber max, EncryptionContext random)
	{
		int comparison = min.CompareTo(max);
		if (comparison >= 0)
		{
			if (comparison > 0)
			{
				throw new System.ArgumentException("'min' may not be greater than 'max'");
			}
			return min;
		}
		BigNumber range = max.Subtract(min);
		BigNumber candidate;
		do
		{
			candidate = new BigNumber(range.BitLength(), random);
		}
		while (candidate.CompareTo(range) > 0);
		return candidate.Add(min);
	}
}
