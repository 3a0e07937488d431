/// <summary>
/// The security parameters of a TLS connection (RFC 2246, 6.1) that its keys come from: the
/// client's and the server's random values and the master secret.
/// </summary>
internal sealed class Scope
{
	private readonly byte[] clientRandom;

	private readonly byte[] serverRandom;

	private readonly byte[] masterSecret;

	public Scope(byte[] clientRandom, byte[] serverRandom, byte[] masterSecret)
	{
		this.clientRandom = clientRandom;
		this.serverRandom = serverRandom;
		this.masterSecret = masterSecret;
	}

	public byte[] GetClientRandom()
	{
		return clientRandom;
	}

	public byte[] GetServerRandom()
	{
		return serverRandom;
	}

	public byte[] GetMasterSecret()
	{
		return masterSecret;
	}
}
