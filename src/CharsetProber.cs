/// <summary>
/// Base of the charset probers: each is fed bytes and says whether the data is in its charset.
/// </summary>
internal abstract class CharsetProber
{
    protected ProbeState state;

    public abstract ProbeState HandleData(byte[] buffer, int offset, int length);

    public abstract void Reset();

    public abstract string GetCharsetName();

    public abstract float GetConfidence();

    public ProbeState GetState()
    {
        return state;
    }
}

/// <summary>
/// Where a charset prober stands.
/// </summary>
internal enum ProbeState
{
    Detecting = 0,
    FoundIt = 1,
    NotMe = 2
}
