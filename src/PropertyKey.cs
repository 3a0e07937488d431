/// <summary>
/// The type of a signature property, numbered as the OpenPGP signature subpacket types
/// (RFC 4880, 5.2.3.1).
/// </summary>
internal enum PropertyKey
{
    /// <summary>Signature creation time.</summary>
    Date = 2,
    /// <summary>Signature expiration time.</summary>
    Counter = 3,
    /// <summary>Key expiration time.</summary>
    Duration = 9,
    /// <summary>Preferred symmetric algorithms.</summary>
    IndexValues = 11,
    /// <summary>Issuer key ID.</summary>
    Timestamp = 16,
    /// <summary>Notation data.</summary>
    Element = 20,
    /// <summary>Preferred hash algorithms.</summary>
    RangeValues = 21,
    /// <summary>Preferred compression algorithms.</summary>
    Offsets = 22,
    /// <summary>Primary user ID.</summary>
    Flag = 25,
    /// <summary>Key flags.</summary>
    Int = 27,
    /// <summary>Signer's user ID.</summary>
    svn = 28
}
