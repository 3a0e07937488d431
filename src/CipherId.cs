/// <summary>
/// The bulk ciphers of TLS cipher suites that CipherFactory makes (RFC 5246, appendix A.6).
/// </summary>
internal enum CipherId
{
	TripleDes = 7,
	Aes128 = 8,
	Aes256 = 9
}
