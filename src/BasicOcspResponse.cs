/// <summary>
/// The basic OCSP response (RFC 6960, 4.2.1): the signed response data, the signature algorithm,
/// the signature, and optionally [0] the certificates that help to check it.
/// </summary>
internal sealed class BasicOcspResponse : Expression
{
	private readonly IDataSource responseData;

	private readonly AlgorithmParameters signatureAlgorithm;

	private readonly ByteBlock signature;

	private readonly ArgumentList certificates;

	private BasicOcspResponse(ArgumentList sequence)
	{
		responseData = IDataSource.From(sequence[0]);
		signatureAlgorithm = AlgorithmParameters.GetInstance(sequence[1]);
		signature = ByteBlock.GetInstance(sequence[2]);
		if (sequence.GetCount() > 3)
		{
			certificates = ArgumentList.GetInstance((ExternalRef)(object)sequence[3], true);
		}
	}

	/// <summary>
	/// A BasicOcspResponse as it is, or one read from its SEQUENCE; null stays null.
	/// </summary>
	public static BasicOcspResponse eya(object obj)
	{
		if (obj == null || obj is BasicOcspResponse)
		{
			return (BasicOcspResponse)obj;
		}
		return new BasicOcspResponse(ArgumentList.GetInstance(obj));
	}

	public override Node2 ToAsn1Object()
	{
		NodeCollection2 items = new NodeCollection2(new Expression[] { responseData, signatureAlgorithm, signature });
		if (certificates != null)
		{
			items.Add(new Expression[] { new Descriptor(true, 0, certificates) });
		}
		return new NodeWrapper(items);
	}
}
