/// <summary>
/// Finishing a message code into a new array.
/// </summary>
internal static class CryptoUtil
{
	public static byte[] DoFinal(RecordCipher mac)
	{
		byte[] result = new byte[mac.GetSize()];
		mac.Finish(result, 0);
		return result;
	}
}
