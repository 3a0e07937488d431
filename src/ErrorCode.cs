/// <summary>
/// The TLS alerts (RFC 2246, 7.2) that the record layer raises.
/// </summary>
internal enum ErrorCode
{
	BadRecordMac = 20,
	DecryptionFailed = 21,
	DecodeError = 50,
	/// <summary>
	/// internal_error: an algorithm that nothing here implements.
	/// </summary>
	UnsupportedAlgorithm = 80
}
