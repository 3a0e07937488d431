/// <summary>
/// Keeps the settings of an RTF export as fields with getter and setter pairs, and hands out a new
/// DefaultExportSettings as its reader. The constructor gives each field a starting value. The
/// title and metadata setters replace null and the encoding setter refuses it, so those three
/// getters never return null; the remaining setters store what they are given unchecked.
/// </summary>
internal sealed class RtfExportOptions : ContentHandler
{
	private string title;

	private System.Text.Encoding textEncoding;

	private DocumentMetadata metadata;

	private bool enabled;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private bool footer;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private bool header;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private string caption;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private float pointSize;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private Color2 fontFamily;

	public RtfExportOptions()
	{
		// Defaults: empty title, UTF-8, fresh metadata, enabled, header on, footer off, 12-point
		// size and black.
		title = string.Empty;
		textEncoding = System.Text.Encoding.UTF8;
		metadata = new DocumentMetadata();
		enabled = true;
		SetFooter(false);
		SetHeader(true);
		SetCaption(StringTable.GetString2(1267805393));
		SetPointSize(12f);
		SetFontFamily(Color2.Black);
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override DocumentReaderBase CreateReader()
	{
		// Each call builds a fresh DefaultExportSettings; nothing is cached or shared between
		// calls.
		DocumentReaderBase result = new DefaultExportSettings();
		return result;
	}

	public string GetTitle()
	{
		string result = title;
		return result;
	}

	public void SetTitle(string value)
	{
		// Null is stored as an empty string, so GetTitle never hands back null.
		title = ((value == null) ? string.Empty : value);
	}

	public System.Text.Encoding GetTextEncoding()
	{
		System.Text.Encoding result = textEncoding;
		return result;
	}

	public void SetTextEncoding(System.Text.Encoding encoding)
	{
		// Unlike title and metadata, a null encoding is refused rather than replaced, and the
		// current encoding stays in place.
		if (encoding == null)
		{
			throw new System.ArgumentNullException();
		}
		textEncoding = encoding;
	}

	public DocumentMetadata GetMetadata()
	{
		DocumentMetadata result = metadata;
		return result;
	}

	public void SetMetadata(DocumentMetadata value)
	{
		// Null is replaced by a new DocumentMetadata, so GetMetadata never returns null.
		metadata = ((value == null) ? new DocumentMetadata() : value);
	}

	public bool IsEnabled()
	{
		bool result = enabled;
		return result;
	}

	public void SetEnabled2(bool value)
	{
		enabled = value;
	}

	public bool HasFooter()
	{
		return footer;
	}

	public void SetFooter(bool value)
	{
		footer = value;
	}

	public bool HasHeader()
	{
		return header;
	}

	public void SetHeader(bool value)
	{
		header = value;
	}

	public string GetCaption()
	{
		return caption;
	}

	public void SetCaption(string value)
	{
		// No null check here: any caption passed, null included, is stored as is.
		caption = value;
	}

	public float GetPointSize()
	{
		return pointSize;
	}

	public void SetPointSize(float value)
	{
		pointSize = value;
	}

	public Color2 GetFontFamily()
	{
		return fontFamily;
	}

	public void SetFontFamily(Color2 value)
	{
		fontFamily = value;
	}
}
