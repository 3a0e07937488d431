/// <summary>
/// Helpers for byte arrays: copying, comparing and hashing by content.
/// </summary>
internal static class ArrayCopier
{
	/// <summary>
	/// A copy of the array; null stays null.
	/// </summary>
	public static byte[] ajjz(byte[] data)
	{
		return data == null ? null : (byte[])data.Clone();
	}

	/// <summary>
	/// True when both are null or both hold the same bytes.
	/// </summary>
	public static bool AreEqual(byte[] a, byte[] b)
	{
		if (a == b)
		{
			return true;
		}
		if (a == null || b == null || a.Length != b.Length)
		{
			return false;
		}
		for (int i = 0; i < a.Length; i++)
		{
			if (a[i] != b[i])
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// A hash of the contents, so equal arrays hash alike; null hashes to 0.
	/// </summary>
	public static int GetHashCode(byte[] data)
	{
		if (data == null)
		{
			return 0;
		}
		int hash = data.Length + 1;
		for (int i = data.Length - 1; i >= 0; i--)
		{
			hash = (hash * 257) ^ data[i];
		}
		return hash;
	}
}
