/*
 * Combines A_0 applied to scalar A_1 with A_2 applied to scalar A_3, joined through UnionWith.
 * Both values must share one source key, or an ArgumentException is thrown. ScalarMulAdd can apply
 * each value separately on suitable keys. Every other case uses a single interleaved bit scan over
 * both scalars.
 */
using System;

internal sealed class ArithmeticHelper
{
	public ArithmeticHelper()
	{
	}

	public static LayoutResult ScalarMulAdd(LayoutResult A_0, BigNumber A_1, LayoutResult A_2, BigNumber A_3)
	{
		KeySource curve = A_0.GetSourceKey();
		if (!curve.Equals(A_2.GetSourceKey()))
		{
			throw new ArgumentException("Only p-curve or tnaff-curve multiplications can be combined");
		}
		LayoutResult result;
		// A FieldCurve that reports fast multiply applies each value to its scalar on its own and
		// joins the two results. Any other key falls back to the shared scan.
		if (curve is FieldCurve && ((FieldCurve)curve).HasFastMultiply())
		{
			result = A_0.ApplyTo(A_1).UnionWith(A_2.ApplyTo(A_3));
		}
		else
		{
			result = ArithmeticHelper.ShamirMultiply(A_0, A_1, A_2, A_3);
		}
		return result;
	}

	public static LayoutResult ScalarMul(LayoutResult A_0, BigNumber A_1, LayoutResult A_2, BigNumber A_3)
	{
		if (!A_0.GetSourceKey().Equals(A_2.GetSourceKey()))
		{
			throw new ArgumentException("Only p-curve or tnaff-curve multiplications can be combined");
		}
		return ArithmeticHelper.ShamirMultiply(A_0, A_1, A_2, A_3);
	}

	/// <summary>
	/// Walks both scalars together from the highest bit of the longer one, starting at the key's
	/// infinity. At each step it applies Reverse to the accumulator, then joins A_0, A_2 or their
	/// precomputed union, depending on which scalars have that bit. Example: for A_1 = 5 (101) and
	/// A_3 = 3 (011) it joins A_0, then A_2, then the union.
	/// </summary>
	private static LayoutResult ShamirMultiply(LayoutResult A_0, BigNumber A_1, LayoutResult A_2, BigNumber A_3)
	{
		int num = Math.Max(A_1.BitLength(), A_3.BitLength());
		LayoutResult sum = A_0.UnionWith(A_2);
		LayoutResult result = A_0.GetSourceKey().GetInfinity();
		for (int i = num - 1; i >= 0; i--)
		{
			result = result.Reverse();
			if (A_1.TestBit(i))
			{
				if (A_3.TestBit(i))
				{
					result = result.UnionWith(sum);
				}
				else
				{
					result = result.UnionWith(A_0);
				}
			}
			else if (A_3.TestBit(i))
			{
				result = result.UnionWith(A_2);
			}
		}
		return result;
	}
}
