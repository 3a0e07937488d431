/*
 * A CMS EncryptedContentInfo is built either from its three parts or, through From, from a parsed
 * sequence, and ToAsn1Object turns it back into a sequence. The encrypted content is optional:
 * when it is absent the field is null and the sequence has two elements.
 */
using System;

/// <summary>
/// A CMS EncryptedContentInfo: the content's type, the algorithm that encrypted it and, under an
/// implicit [0], the encrypted content.
/// </summary>
internal class ComponentSpec : Expression
{
	private readonly Expression2 contentType;

	private readonly AlgorithmParameters contentEncryptionAlgorithm;

	private readonly ByteSource encryptedContent;

	public ComponentSpec(Expression2 contentType, AlgorithmParameters contentEncryptionAlgorithm, ByteSource encryptedContent)
	{
		this.contentType = contentType;
		this.contentEncryptionAlgorithm = contentEncryptionAlgorithm;
		this.encryptedContent = encryptedContent;
	}

	private ComponentSpec(ArgumentList seq)
	{
		// A sequence needs at least the content type and the algorithm. A third element, if
		// present, is read as the content under the implicit [0] tag.
		if (seq.GetCount() < 2)
		{
			throw new ArgumentException("Truncated Sequence Found");
		}
		contentType = Expression2.GetInstance(seq[0]);
		contentEncryptionAlgorithm = AlgorithmParameters.GetInstance(seq[1]);
		if (seq.GetCount() > 2)
		{
			encryptedContent = ByteSource.GetInstance((ExternalRef)seq[2], false);
		}
	}

	public static ComponentSpec From(object obj)
	{
		// A null input gives null, and an existing instance is returned unchanged.
		if (obj == null || obj is ComponentSpec)
		{
			return (ComponentSpec)obj;
		}
		if (obj is ArgumentList)
		{
			return new ComponentSpec((ArgumentList)obj);
		}
		throw new ArgumentException("Invalid EncryptedContentInfo: " + obj.GetType().Name);
	}

	public Expression2 GetContentType()
	{
		return contentType;
	}

	/// <summary>
	/// The algorithm that encrypted the content.
	/// </summary>
	public AlgorithmParameters aiau()
	{
		return contentEncryptionAlgorithm;
	}

	public ByteSource GetEncryptedContent()
	{
		return encryptedContent;
	}

	public override Node2 ToAsn1Object()
	{
		// With content, it is wrapped in the same implicit [0] tag the private constructor reads.
		if (encryptedContent == null)
		{
			return new SyntaxGroup(contentType, contentEncryptionAlgorithm);
		}
		return new SyntaxGroup(contentType, contentEncryptionAlgorithm, new Descriptor(false, 0, encryptedContent));
	}
}
