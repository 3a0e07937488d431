/// <summary>
/// Array helpers of the image code.
/// </summary>
internal static class ArrayUtil
{
    /// <summary>Sets every element of array to value.</summary>
    public static void Fill(byte[] array, byte value)
    {
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = value;
        }
    }
}
