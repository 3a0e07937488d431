using System;

internal sealed class KeyedDigest : SerializableElement
{
    private readonly byte[] _hash;

    /// <summary>
    /// Initializes new instance
    /// </summary>
    /// <param name="settings">Source of the hash</param>
    internal KeyedDigest(PictureSettings settings)
    {
        if (settings is null) throw new ArgumentNullException(StringTable.GetString2(1267759487));
        // The buffer is fixed at 20 bytes and filled in place by settings.
        _hash = new byte[20];
        settings.ReadFully(_hash);
    }

    /// <summary>
    /// Initializes new instance
    /// </summary>
    /// <param name="hash">Hash</param>
    public KeyedDigest(byte[] hash)
    {
        if (hash is null) throw new ArgumentNullException(StringTable.GetString2(1267759476));
        // This is a copy, so later changes to the caller's array do not alter the stored hash.
        _hash = (byte[])hash.Clone();
    }

    /// <summary>
    /// Returns a copy of the hash value
    /// </summary>
    /// <returns>Hash value</returns>
    public byte[] GetKeyCopy()
    {
        // A copy is returned so that callers cannot change the hash that WriteTo writes.
        return (byte[])_hash.Clone();
    }

    /// <inheritdoc />
    public override void WriteTo(DigestWriter writer)
    {
        writer.WriteEntry(HashingConstants.ModificationDetectionCode, _hash, false);
    }
}
