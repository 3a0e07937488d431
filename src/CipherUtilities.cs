using System;

/// <summary>
/// Ciphers by name, "algorithm/mode/padding": RSA or ElGamal in ECB with PKCS1Padding (or
/// NoPadding), and AES or DESede in CFB or OpenPGPCFB with NoPadding. Any other throws.
/// </summary>
internal static class CipherUtilities
{
	public static BufferBase GetCipher(string name)
	{
		string[] parts = name.ToUpperInvariant().Split('/');
		string mode = parts.Length > 1 ? parts[1] : "ECB";
		string padding = parts.Length > 2 ? parts[2] : "NOPADDING";
		IByteStreamReader asymmetric = parts[0] == "RSA" ? new RsaEngine() : parts[0] == "ELGAMAL" ? (IByteStreamReader)new ElGamalEngine() : null;
		if (asymmetric != null && (mode == "ECB" || mode == "NONE"))
		{
			if (padding == "PKCS1PADDING")
			{
				return new BufferWriter(new Pkcs1Encoding(asymmetric));
			}
			if (padding == "NOPADDING")
			{
				return new BufferWriter(asymmetric);
			}
		}
		IDigestCalculator engine = parts[0] == "AES" ? new RawEngine() : parts[0] == "DESEDE" ? (IDigestCalculator)new AltEngine() : null;
		if (engine != null && padding == "NOPADDING" && (mode == "CFB" || mode == "OPENPGPCFB"))
		{
			return new PgpCfbCipher(engine, mode == "OPENPGPCFB");
		}
		throw new ArgumentException("Cipher " + name + " not recognised.");
	}
}
