using System;

/// <summary>
/// Checks of the time-stamp protocol (RFC 3161).
/// </summary>
internal static class TspUtil
{
	/// <summary>
	/// id-kp-timeStamping (RFC 3161, 2.3).
	/// </summary>
	private static readonly Expression2 TimeStamping = new Expression2("1.3.6.1.5.5.7.3.8");

	/// <summary>
	/// A time-stamping authority's certificate (an X509Certificate) must be of version 3 and carry a critical
	/// extended key usage extension whose one purpose is time stamping (RFC 3161, 2.3); otherwise
	/// this throws.
	/// </summary>
	public static void mzp(object certificate)
	{
		TbsCertificate tbs = ((X509Certificate)certificate).GetTbsCertificate();
		if (tbs.GetVersion().GetValue().xkv() != 2)
		{
			throw new ArgumentException("Certificate must have an ExtendedKeyUsage extension.");
		}
		X509Extension usage = tbs.GetExtensions() == null ? null : tbs.GetExtensions().pin(ExtensionData.ExtendedKeyUsage);
		if (usage == null)
		{
			throw new TspException("Certificate must have an ExtendedKeyUsage extension.");
		}
		if (!usage.lnj())
		{
			throw new TspException("Certificate must have an ExtendedKeyUsage extension marked as critical.");
		}
		ArgumentList purposes = ArgumentList.GetInstance(Node2.FromBytes(usage.aifn().GetOctets()));
		if (purposes.GetCount() != 1 || !TimeStamping.Equals(purposes[0]))
		{
			throw new TspException("ExtendedKeyUsage not solely time stamping.");
		}
	}
}
