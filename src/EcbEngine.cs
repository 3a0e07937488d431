using System.Security.Cryptography;

/// <summary>
/// A block cipher engine that hands each block to one of the .NET Framework's ciphers, run in ECB
/// mode without padding, so that Compute is the bare block function.
/// </summary>
internal abstract class EcbEngine : IDigestCalculator
{
	private readonly SymmetricAlgorithm algorithm;

	private ICryptoTransform transform;

	protected EcbEngine(SymmetricAlgorithm algorithm)
	{
		this.algorithm = algorithm;
		algorithm.Mode = CipherMode.ECB;
		algorithm.Padding = PaddingMode.None;
	}

	public abstract string GetName();

	public int GetBlockSize()
	{
		return algorithm.BlockSize / 8;
	}

	/// <summary>
	/// The parameters must be a KeyMaterial of a length that the cipher takes.
	/// </summary>
	public void Begin(bool forEncryption, Element parameters)
	{
		KeyMaterial key = parameters as KeyMaterial;
		if (key == null)
		{
			throw new System.ArgumentException("invalid parameter passed to " + GetName() + " init");
		}
		byte[] bytes = key.rss();
		transform = forEncryption ? algorithm.CreateEncryptor(bytes, null) : algorithm.CreateDecryptor(bytes, null);
	}

	public int Compute(byte[] input, int inputOffset, byte[] output, int outputOffset)
	{
		if (transform == null)
		{
			throw new System.InvalidOperationException(GetName() + " engine not initialised");
		}
		int size = GetBlockSize();
		if (inputOffset + size > input.Length || outputOffset + size > output.Length)
		{
			throw new BufferOverflowException("buffer too short");
		}
		return transform.TransformBlock(input, inputOffset, size, output, outputOffset);
	}
}
