using System.Collections;

/// <summary>
/// The recipients of a CMS enveloped message, as CipherRegistry.kpx reads them from its
/// RecipientInfos: one RecipientEntry for each recipient whose content key can be recovered.
/// </summary>
internal sealed class ResultDocument
{
	private readonly IList recipients;

	internal ResultDocument(IList recipients)
	{
		this.recipients = recipients;
	}

	/// <summary>
	/// The recipients (RecipientEntry), in the order of the RecipientInfos.
	/// </summary>
	public IList GetRecipients()
	{
		return Platform.CreateArrayList(recipients);
	}
}
