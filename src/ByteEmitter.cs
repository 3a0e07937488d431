/// <summary>
/// Where JPEG compression writes its output bytes.
/// </summary>
internal abstract class ByteEmitter
{
    /// <summary>Writes one byte (its low 8 bits).</summary>
    public abstract void __na81c455a44cf7e3adf199f37(int value);
}
