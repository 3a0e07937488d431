/// <summary>
/// The tags of the OpenPGP packets (RFC 4880, section 4.3).
/// </summary>
internal enum HashingConstants
{
	/// <summary>
	/// Each value is the packet tag number itself, so a tag read from a packet header casts
	/// straight to this enum.
	/// </summary>
	PublicKeyEncryptedSession = 1,
	Signature = 2,
	SymmetricKeyEncryptedSessionKey = 3,
	OnePassSignature = 4,
	SecretKey = 5,
	PublicKey = 6,
	SecretSubkey = 7,
	CompressedData = 8,
	SymmetricKeyEncrypted = 9,
	Marker = 10,
	LiteralData = 11,
	Trust = 12,
	UserId = 13,
	PublicSubkey = 14,
	UserAttribute = 17,
	SymmetricEncryptedIntegrityProtected = 18,
	ModificationDetectionCode = 19,
	/// <summary>
	/// Tags 60 to 63 are the private or experimental range of RFC 4880.
	/// </summary>
	Experimental1 = 60,
	Experimental2 = 61,
	Experimental3 = 62,
	Experimental4 = 63
}
