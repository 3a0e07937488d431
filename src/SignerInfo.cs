/// <summary>
/// The issuer of an X.509 attribute certificate (RFC 5755, 4.1): its names (the version 1 form)
/// or a V2Form under an implicit [0]. Two issuers are equal when their encodings are.
/// </summary>
internal sealed class SignerInfo : Expression
{
	private readonly Expression form;

	public SignerInfo(Expression form)
	{
		this.form = form;
	}

	public override Node2 ToAsn1Object()
	{
		return form.ToAsn1Object();
	}
}
