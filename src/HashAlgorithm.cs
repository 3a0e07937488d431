/// <summary>
/// Base of the public and private keys of the asymmetric algorithms (RSA, DSA, ElGamal, EC). It
/// holds only whether the key is private.
/// </summary>
internal abstract class HashAlgorithm : Element
{
	private readonly bool isPrivate;

	protected HashAlgorithm(bool isPrivate)
	{
		this.isPrivate = isPrivate;
	}

	public bool IsPrivate()
	{
		return isPrivate;
	}

	public override bool Equals(object obj)
	{
		HashAlgorithm other = obj as HashAlgorithm;
		return other != null && jyr(other);
	}

	/// <summary>
	/// The part of Equals that this base decides: both private or both public.
	/// </summary>
	protected bool jyr(HashAlgorithm other)
	{
		return isPrivate == other.isPrivate;
	}

	public override int GetHashCode()
	{
		return isPrivate.GetHashCode();
	}
}
