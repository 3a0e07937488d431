/// <summary>
/// The MAC algorithm of a TLS cipher suite (RFC 5246, appendix A.6), by the digest its HMAC uses:
/// Ecb MD5, Cbc SHA-1, Cfb SHA-256, Ofb SHA-384.
/// </summary>
internal enum ModeId
{
	Ecb = 1,
	Cbc = 2,
	Cfb = 3,
	Ofb = 4
}
