/*
 * Signs and verifies with a modular-exponentiation scheme over parameters p, q and a.
 * Configure(true) stores a private key and a random source, taken from an ElementWrapper2 or newly
 * created; Configure(false) stores a public key. Split signs and TryGetRange verifies, each first
 * reducing the message bytes to an integer with HashToInteger. Split needs the signing setup,
 * since it casts the key to SignaturePrivateKey.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class Signer : IBufferTransform
{
	public Signer()
	{
	}

	[SpecialName]
	public string Name()
	{
		return "ECGOST3410";
	}

	public void Configure(bool A_0, Element A_1)
	{
		if (A_0)
		{
			if (A_1 is ElementWrapper2)
			{
				ElementWrapper2 wrapper = (ElementWrapper2)A_1;
				this.random = wrapper.GetRandom();
				A_1 = wrapper.GetInner();
			}
			else
			{
				this.random = new EncryptionContext();
			}
			if (!(A_1 is SignaturePrivateKey))
			{
				throw new AppFailureException2("invalid key type for signer");
			}
			this.key = (SignaturePrivateKey)A_1;
			return;
		}
		else
		{
			if (!(A_1 is SignaturePublicKey))
			{
				throw new AppFailureException2("invalid key type for verifier");
			}
			this.key = (SignaturePublicKey)A_1;
			return;
		}
	}

	/// <summary>
	/// Draws k with q's bit length until k &lt; q. It then sets r = (a^k mod p) mod q and s = k^-1
	/// · (m + x·r) mod q, and returns {r, s}.
	/// </summary>
	public BigNumber[] Split(byte[] A_0)
	{
		SignatureParameters parameters = this.key.GetParameters();
		BigNumber q = parameters.GetQ();
		BigNumber message = this.HashToInteger(q, A_0);
		BigNumber k;
		do
		{
			k = new BigNumber(q.BitLength(), (Random)this.random);
		}
		while (k.CompareTo(q) >= 0);
		BigNumber r = parameters.GetA().ModPow(k, parameters.GetP()).Mod(q);
		k = k.ModInverse(q).Multiply(message.Add(((SignaturePrivateKey)this.key).GetX().Multiply(r)));
		BigNumber s = k.Mod(q);
		return new BigNumber[] { r, s };
	}

	/// <summary>
	/// Rejects r or s outside 1..q-1. With w = s^-1 mod q, it then checks that (a^(m·w mod q) ·
	/// y^(r·w mod q) mod p) mod q equals r.
	/// </summary>
	public bool TryGetRange(byte[] A_0, BigNumber A_1, BigNumber A_2)
	{
		SignatureParameters parameters = this.key.GetParameters();
		BigNumber q = parameters.GetQ();
		BigNumber message = this.HashToInteger(q, A_0);
		if (A_1.GetSign() <= 0 || q.CompareTo(A_1) <= 0)
		{
			return false;
		}
		if (A_2.GetSign() <= 0 || q.CompareTo(A_2) <= 0)
		{
			return false;
		}
		BigNumber inverse = A_2.ModInverse(q);
		BigNumber z1 = message.Multiply(inverse).Mod(q);
		BigNumber z2 = A_1.Multiply(inverse).Mod(q);
		BigNumber p = parameters.GetP();
		z1 = parameters.GetA().ModPow(z1, p);
		z2 = ((SignaturePublicKey)this.key).GetY().ModPow(z2, p);
		BigNumber u = z1.Multiply(z2).Mod(p).Mod(q);
		return u.Equals(A_1);
	}

	/// <summary>
	/// Takes at most q's bit length divided by 8 leading bytes as a positive number. Example: a
	/// 160-bit q reads the first 20 bytes of a longer input.
	/// </summary>
	private BigNumber HashToInteger(BigNumber A_0, byte[] A_1)
	{
		int val = Math.Min(A_1.Length, A_0.BitLength() / 8);
		return new BigNumber(1, A_1, 0, val);
	}

	private SignatureKey key;

	private EncryptionContext random;
}
