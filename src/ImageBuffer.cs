/// <summary>
/// The content type of a TLS record (RFC 2246, 6.2.1).
/// </summary>
internal enum ImageBuffer : byte
{
	ChangeCipherSpec = 20,
	Alert = 21,
	Handshake = 22,
	ApplicationData = 23
}
