/*
 * Holds a CMS ContentInfo and converts it to and from its ASN.1 sequence. GetInstance passes null
 * or a DataSource through unchanged and parses anything else as a sequence. ToAsn1Object rebuilds
 * the sequence and adds the tagged content only when there is some.
 */
using System;

/// <summary>
/// A CMS ContentInfo: the content's type and, under an explicit [0], the content.
/// </summary>
internal class DataSource : Expression
{
	private readonly Expression2 contentType;

	private readonly Expression content;

	public DataSource(Expression2 contentType, Expression content)
	{
		this.contentType = contentType;
		this.content = content;
	}

	private DataSource(ArgumentList seq)
	{
		// Only two shapes are accepted: the type alone, or the type followed by the tagged
		// content. Any other size throws.
		if (seq.GetCount() < 1 || seq.GetCount() > 2)
		{
			throw new ArgumentException("Bad sequence size: " + seq.GetCount(), "seq");
		}
		contentType = Expression2.GetInstance(seq[0]);
		if (seq.GetCount() > 1)
		{
			// The cast throws if the second element is not an ExternalRef.
			ExternalRef tagged = (ExternalRef)seq[1];
			if (!tagged.IsExplicit() || tagged.GetTagNo() != 0)
			{
				throw new ArgumentException("Bad tag for 'content'", "seq");
			}
			content = tagged.GetObject();
		}
	}

	public static DataSource GetInstance(object obj)
	{
		if (obj == null || obj is DataSource)
		{
			return (DataSource)obj;
		}
		return new DataSource(ArgumentList.GetInstance(obj));
	}

	public Expression2 GetContentType()
	{
		return contentType;
	}

	/// <summary>
	/// The content, or null when there is none.
	/// </summary>
	public Expression akxf()
	{
		return content;
	}

	public override Node2 ToAsn1Object()
	{
		if (content == null)
		{
			return new SyntaxGroup(contentType);
		}
		return new SyntaxGroup(contentType, new Descriptor(0, content));
	}
}
