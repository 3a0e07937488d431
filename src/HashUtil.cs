/// <summary>Joins hash codes into one.</summary>
internal static class HashUtil
{
    public static int Combine(int[] hashes)
    {
        unchecked
        {
            // Starting at 17, each value is added after multiplying by 31: {1, 2} gives 16370.
            int hash = 17;
            foreach (int value in hashes)
                hash = hash * 31 + value;
            return hash;
        }
    }
}
