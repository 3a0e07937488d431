/// <summary>
/// Key-generation parameters: the random source and the strength (key size in bits).
/// </summary>
internal class ElementEntryBase
{
    private readonly EncryptionContext random;
    private readonly int strength;

    public ElementEntryBase(EncryptionContext random, int strength)
    {
        this.random = random;
        this.strength = strength;
    }

    public EncryptionContext GetRandom()
    {
        return random;
    }

    public int GetStrength()
    {
        return strength;
    }
}
