/*
 * Produces a readable name for an algorithm identifier and its optional parameters.
 * DescribeAlgorithm first checks that the parameters are present and differ from a shared default.
 * Only then do two specific identifiers get a name built from a nested digest identifier plus a
 * suffix from the string table. DescribeDigest names a fixed set of known identifiers, and
 * anything else falls back to its own GetId text.
 */
using System;

internal sealed class AlgorithmDescriber
{
	public AlgorithmDescriber()
	{
	}

	/// <summary>
	/// Parameters equal to this reference value count as absent.
	/// </summary>
	private static readonly DescriptorDefaults defaultParams = DescriptorDefaults.Empty2;

	internal static void CheckDefault(IByteSink2 sink, Expression parameters)
	{
		if (parameters != null)
		{
			AlgorithmDescriber.defaultParams.Equals(parameters);
		}
	}

	internal static string DescribeAlgorithm(AlgorithmParameters algorithm)
	{
		Expression parameters = algorithm.kkj();
		// Null parameters, or parameters equal to the default, skip both special cases, so the
		// plain identifier text at the end is returned.
		bool flag = parameters != null && !AlgorithmDescriber.defaultParams.Equals(parameters);
		if (flag)
		{
			bool flag2 = algorithm.__n5cc03a4a7e5cb668b35e20a2().Equals(AlgorithmIds.LookupKey010);
			if (flag2)
			{
				// For this identifier the parameters are read through KeyWrapper, and the
				// identifier nested inside that wrapper is what gets named.
				KeyWrapper wrapper = KeyWrapper.olm(parameters);
				return AlgorithmDescriber.DescribeDigest(wrapper.olm().__n5cc03a4a7e5cb668b35e20a2()) + StringTable.GetString2(1267733952);
			}
			bool flag3 = algorithm.__n5cc03a4a7e5cb668b35e20a2().Equals(Encryptions.afxj);
			if (flag3)
			{
				// Here the parameters are read as a list, and its first element is taken as the
				// digest identifier.
				ArgumentList list = ArgumentList.GetInstance(parameters);
				return AlgorithmDescriber.DescribeDigest((Expression2)(object)list[0]) + StringTable.GetString2(1267767116);
			}
		}
		return algorithm.__n5cc03a4a7e5cb668b35e20a2().GetId();
	}

	/// <summary>
	/// Checks run in order, so the first match wins; an identifier that matches none of them
	/// returns its GetId text unchanged.
	/// </summary>
	private static string DescribeDigest(Expression2 id)
	{
		if (AlgorithmIds.LookupKey028.Equals(id))
		{
			return StringTable.GetString2(1267761026);
		}
		if (DigestOids.Identifier.Equals(id))
		{
			return StringTable.GetString2(1267943316);
		}
		if (AesOids.RootSubOid4.Equals(id))
		{
			return StringTable.GetString2(1267756129);
		}
		if (AesOids.RootSubOid1.Equals(id))
		{
			return StringTable.GetString2(1267761075);
		}
		if (AesOids.RootSubOid2.Equals(id))
		{
			return StringTable.GetString2(1267761070);
		}
		if (AesOids.RootSubOid3.Equals(id))
		{
			return StringTable.GetString2(1267761049);
		}
		if (ResourceKeys.RootKeySecond.Equals(id))
		{
			return StringTable.GetString2(1267750846);
		}
		if (ResourceKeys.RootKeyFirst.Equals(id))
		{
			return StringTable.GetString2(1267761016);
		}
		if (ResourceKeys.RootKeyThird.Equals(id))
		{
			return StringTable.GetString2(1267750830);
		}
		if (XmlNames.ElementNameOne.Equals(id))
		{
			return StringTable.GetString2(1267750814);
		}
		return id.GetId();
	}
}
