/// <summary>
/// A list of preferred algorithms (hash, symmetric or compression), one algorithm ID a byte.
/// </summary>
internal sealed class IntArrayProperty : Property
{
    public IntArrayProperty(PropertyKey key, bool isCritical, byte[] data)
        : base(key, isCritical, data)
    {
    }

    public int[] GetValues()
    {
        int[] values = new int[jah.Length];
        for (int i = 0; i < values.Length; i++)
        {
            values[i] = jah[i];
        }
        return values;
    }
}
