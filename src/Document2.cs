using System.Drawing;

/// <summary>
/// A rich-text document: its font, color and style tables, its document-wide settings and its body.
/// </summary>
internal sealed class Document2
{
	/// <summary>
	/// The number of the default font.
	/// </summary>
	internal int ucg;

	/// <summary>
	/// The default language.
	/// </summary>
	internal int uch;

	private readonly FontTable fonts = new FontTable();

	private readonly ColorList colors = new ColorList();

	private readonly StyleTable styles = new StyleTable();

	/// <summary>
	/// The document's page words, in the order read.
	/// </summary>
	private readonly ValueList settings = new ValueList();

	/// <summary>
	/// The page margins the document sets for its sections.
	/// </summary>
	private readonly TableRow defaults = new TableRow();

	private readonly StepList body = new StepList();

	/// <summary>
	/// A document that gives no margins has the margin words' defaults.
	/// </summary>
	internal Document2()
	{
		defaults.LeftPadding(ConfigOption.Option377.GetDefaultValue());
		defaults.RightPadding(ConfigOption.Option378.GetDefaultValue());
		defaults.TopPadding(ConfigOption.Option379.GetDefaultValue());
		defaults.BottomPadding(ConfigOption.Option380.GetDefaultValue());
	}

	internal FontTable ajtn()
	{
		return fonts;
	}

	internal FontTable GetFontTable()
	{
		return fonts;
	}

	internal ColorList ajto()
	{
		return colors;
	}

	internal ColorList GetColorTable()
	{
		return colors;
	}

	internal StyleTable ajtp()
	{
		return styles;
	}

	internal StepList ajty()
	{
		return body;
	}

	/// <summary>
	/// The default font; a document that lists no font under that number gets an entry for it.
	/// </summary>
	internal ColorEntry ajtt()
	{
		ColorEntry entry = fonts.unq(ucg);
		if (entry == null)
		{
			entry = new ColorEntry(ucg);
			fonts.Add(entry);
		}
		return entry;
	}

	/// <summary>
	/// Color number 0, the automatic color.
	/// </summary>
	internal Color3 GetDefaultColor()
	{
		Color3 entry = colors.GetEntry(0);
		return entry ?? new Color3(0, Color.Empty);
	}

	internal TableRow Defaults()
	{
		return defaults;
	}

	internal ValueList Settings()
	{
		return settings;
	}

	/// <summary>
	/// Takes a document page word. The four page margins and the two gutter widths also become the
	/// defaults that sections start from.
	/// </summary>
	internal void uct(CommandSink sink, ConfigOption option, int value)
	{
		settings.aepz(sink, option, value);
		if (option == ConfigOption.Option377)
		{
			defaults.LeftPadding(value);
		}
		else if (option == ConfigOption.Option378)
		{
			defaults.RightPadding(value);
		}
		else if (option == ConfigOption.Option379)
		{
			defaults.TopPadding(value);
		}
		else if (option == ConfigOption.Option380)
		{
			defaults.BottomPadding(value);
		}
		else if (option == ConfigOption.Option381)
		{
			defaults.LeftMargin(value);
		}
		else if (option == ConfigOption.Option382)
		{
			defaults.RightMargin(value);
		}
	}
}
