using System;
using System.Collections;

/// <summary>
/// X.509 Extensions: a sequence of extensions, each its identifier, a criticality (false when
/// left out) and its value in an octet string. Lookups keep the order in which they were read.
/// </summary>
internal class ExtensionData : Expression
{
	/// <summary>The reason code of a revoked certificate's entry (2.5.29.21).</summary>
	public static readonly Expression2 ReasonCode = new Expression2("2.5.29.21");

	/// <summary>The issuer of the certificates in an indirect revocation list (2.5.29.29).</summary>
	public static readonly Expression2 CertificateIssuer = new Expression2("2.5.29.29");

	/// <summary>The purposes a certificate's key may serve (2.5.29.37).</summary>
	public static readonly Expression2 ExtendedKeyUsage = new Expression2("2.5.29.37");

	/// <summary>The targets of an attribute certificate (2.5.29.55).</summary>
	public static readonly Expression2 pik = new Expression2("2.5.29.55");

	private readonly IDictionary extensions = Platform.alzg();

	private readonly IList ordering = Platform.CreateArrayList();

	private ExtensionData(ArgumentList seq)
	{
		foreach (Expression item in seq)
		{
			ArgumentList extension = ArgumentList.GetInstance(item.ToAsn1Object());
			if (extension.GetCount() < 2 || extension.GetCount() > 3)
			{
				throw new ArgumentException("Bad sequence size: " + extension.GetCount());
			}
			Expression2 oid = Expression2.GetInstance(extension[0].ToAsn1Object());
			bool critical = extension.GetCount() == 3 && BooleanValue.GetInstance(extension[1].ToAsn1Object()).IsTrue();
			ByteSource value = ByteSource.GetInstance(extension[extension.GetCount() - 1].ToAsn1Object());
			if (extensions.Contains(oid))
			{
				throw new ArgumentException("repeated extension found: " + oid);
			}
			extensions.Add(oid, new X509Extension(critical, value));
			ordering.Add(oid);
		}
	}

	public static ExtensionData pin(object obj)
	{
		if (obj == null || obj is ExtensionData)
		{
			return (ExtensionData)obj;
		}
		if (obj is ExternalRef)
		{
			return pin(((ExternalRef)obj).GetObject());
		}
		return new ExtensionData(ArgumentList.GetInstance(obj));
	}

	public static ExtensionData Wrap(ExternalRef obj, bool explicitly)
	{
		return pin((object)ArgumentList.GetInstance(obj, explicitly));
	}

	/// <summary>
	/// The identifiers of the extensions, in the order they were read.
	/// </summary>
	public IEnumerable ajau()
	{
		return Platform.CreateArrayList(ordering);
	}

	/// <summary>
	/// The extension with that identifier, or null.
	/// </summary>
	public X509Extension pin(Expression2 oid)
	{
		return (X509Extension)extensions[oid];
	}

	public override Node2 ToAsn1Object()
	{
		NodeCollection2 items = new NodeCollection2();
		foreach (Expression2 oid in ordering)
		{
			X509Extension extension = (X509Extension)extensions[oid];
			if (extension.lnj())
			{
				items.Add(new NodeWrapper(oid, BooleanValue.True, extension.aifn()));
			}
			else
			{
				items.Add(new NodeWrapper(oid, extension.aifn()));
			}
		}
		return new NodeWrapper(items);
	}
}
