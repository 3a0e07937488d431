using System.Collections;

internal sealed partial class CipherRegistry
{
	/// <summary>
	/// The recipient store of an enveloped message: key transport and key-encryption-key
	/// recipients (RFC 5652, 6.2.1 and 6.2.3). Key agreement, password and other recipients are
	/// left out, as no entry here recovers their key.
	/// </summary>
	internal static ResultDocument kpx(Annotation recipientInfos, DocumentSourceBase source)
	{
		IList recipients = Platform.CreateArrayList();
		foreach (Expression item in recipientInfos)
		{
			Node2 info = EncryptedPayload.From(item).ToAsn1Object();
			if (info is ArgumentList)
			{
				recipients.Add(new KeyTransRecipientEntry((ArgumentList)info, source));
			}
			else if (((ExternalRef)info).GetTagNo() == 2)
			{
				recipients.Add(new KekRecipientEntry(ArgumentList.GetInstance((ExternalRef)info, false), source));
			}
		}
		return new ResultDocument(recipients);
	}
}
