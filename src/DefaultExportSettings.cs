/// <summary>
/// Holds the character and paragraph formatting for one run of text, set either through the
/// accessors or by ApplyControl as control options arrive with their numeric arguments, and written
/// out by WriteTo into a StringBuilder. The constructor creates the two element sections before
/// calling ResetDefaults, which clears them. CopyFrom overwrites every field and refills both
/// sections from another instance. WriteTo emits two consecutive groups: a prefix group with part
/// of the formatting plus the text of one section, then a body group with the full formatting
/// followed by both sections, each in its own nested group.
/// </summary>
internal sealed class RtfTextProperties : FormatBase2
{
	private int indent;

	/// <summary>
	/// Set only by ApplyControl and cleared only by ResetDefaults or CopyFrom; while true, WriteTo
	/// writes IndentReset and ignores indent entirely.
	/// </summary>
	private bool indentReset;

	/// <summary>
	/// Zero means no language; WriteTo then writes no language option, and values outside 1 to 38
	/// also write nothing.
	/// </summary>
	private LanguageId2 language;

	private bool bold;

	private bool outline;

	/// <summary>
	/// Null means no font chosen: the prefix group then omits the font, while the body group writes
	/// Font with index 0.
	/// </summary>
	private ColorEntry fontEntry;

	/// <summary>
	/// Null means no explicit color; WriteTo then writes the document's default color index in both
	/// groups.
	/// </summary>
	private Color3 color;

	/// <summary>
	/// Reset to 24; the prefix group writes it only when it differs from ConfigOption.FontSize's
	/// default value, the body group always writes it.
	/// </summary>
	private int fontSize;

	private bool italic;

	private bool allCaps;

	private bool strikethrough;

	private UnderlineKind underlineKind;

	private BorderKind borderKind;

	private bool superscript;

	private bool subscript;

	private bool keepTogether;

	private bool noWrap;

	private int spacing;

	private bool keepWithNext;

	private int leftIndent;

	private int rightIndent;

	/// <summary>
	/// Both sections are created once and never replaced; ResetDefaults and CopyFrom clear and
	/// refill them in place, so a section returned by a getter remains this instance's section.
	/// </summary>
	private ContentSection primaryElements;

	private ContentSection secondaryElements;

	internal RtfTextProperties()
	{
		// The sections must exist before ResetDefaults runs, because it calls Clear on both.
		primaryElements = new ContentSection();
		secondaryElements = new ContentSection();
		ResetDefaults();
	}

	public int GetIndent()
	{
		int result = indent;
		return result;
	}

	public void SetIndent(int num)
	{
		indent = num;
	}

	public LanguageId2 GetLanguage()
	{
		LanguageId2 result = language;
		return result;
	}

	public void SetLanguage(LanguageId2 value)
	{
		language = value;
	}

	/// <summary>
	/// Combines four flags; any underline kind other than None maps to the single Underline bit, so
	/// bold with a wave underline gives Bold | Underline and the wave kind is lost.
	/// </summary>
	public System.Drawing.FontStyle GetFontStyle()
	{
		System.Drawing.FontStyle fontStyle = System.Drawing.FontStyle.Regular;
		if (GetBold())
		{
			fontStyle = System.Drawing.FontStyle.Bold;
		}
		if (GetItalic())
		{
			fontStyle |= System.Drawing.FontStyle.Italic;
		}
		if (GetStrikethrough())
		{
			fontStyle |= System.Drawing.FontStyle.Strikeout;
		}
		if (GetUnderlineKind() != UnderlineKind.None)
		{
			fontStyle |= System.Drawing.FontStyle.Underline;
		}
		System.Drawing.FontStyle result = fontStyle;
		return result;
	}

	/// <summary>
	/// Each flag is read independently of the others; the underline bit only yields Single, so a
	/// Double underline read through GetFontStyle and written back here becomes Single. Fields
	/// outside these four are left unchanged.
	/// </summary>
	public void SetFontStyle(System.Drawing.FontStyle fontStyle)
	{
		bold = ((fontStyle & System.Drawing.FontStyle.Bold) == System.Drawing.FontStyle.Bold);
		italic = ((fontStyle & System.Drawing.FontStyle.Italic) == System.Drawing.FontStyle.Italic);
		strikethrough = ((fontStyle & System.Drawing.FontStyle.Strikeout) == System.Drawing.FontStyle.Strikeout);
		if ((fontStyle & System.Drawing.FontStyle.Underline) == System.Drawing.FontStyle.Underline)
		{
			underlineKind = UnderlineKind.Single;
		}
		else
		{
			underlineKind = UnderlineKind.None;
		}
	}

	public Color3 GetColor()
	{
		Color3 result = color;
		return result;
	}

	public void SetColor(Color3 value)
	{
		color = value;
	}

	public int GetFontSize()
	{
		int result = fontSize;
		return result;
	}

	public void SetFontSize(int num)
	{
		fontSize = num;
	}

	public bool GetBold()
	{
		bool result = bold;
		return result;
	}

	public void SetBold(bool value)
	{
		bold = value;
	}

	public bool GetItalic()
	{
		bool result = italic;

		return result;
	}

	public void SetItalic(bool value)
	{
		italic = value;
	}

	public bool IsAllCaps()
	{
		bool result = allCaps;
		return result;
	}

	public void SetAllCaps(bool value)
	{
		allCaps = value;
	}

	public UnderlineKind GetUnderlineKind()
	{
		UnderlineKind result = underlineKind;
		return result;
	}

	public void SetUnderlineKind(UnderlineKind value)
	{
		underlineKind = value;
	}

	public bool GetStrikethrough()
	{
		bool result = strikethrough;

		return result;
	}

	public void SetStrikethrough(bool value)
	{
		strikethrough = value;
	}

	public ColorEntry GetFontEntry()
	{
		ColorEntry result = fontEntry;
		return result;
	}

	public void SetFontEntry(ColorEntry value)
	{
		fontEntry = value;
	}

	public BorderKind GetBorderKind()
	{
		BorderKind result = borderKind;
		return result;
	}

	public void SetBorderKind(BorderKind value)
	{
		borderKind = value;
	}

	public bool IsSuperscript()
	{
		bool result = superscript;

		return result;
	}

	public void SetSuperscript(bool value)
	{
		superscript = value;
	}

	public bool IsSubscript()
	{
		bool result = subscript;

		return result;
	}

	public void SetSubscript(bool value)
	{
		subscript = value;
	}

	public bool IsKeepTogether()
	{
		bool result = keepTogether;

		return result;
	}

	public void SetKeepTogether(bool value)
	{
		keepTogether = value;
	}

	public bool IsNoWrap()
	{
		bool result = noWrap;

		return result;
	}

	public void SetNoWrap(bool value)
	{
		noWrap = value;
	}

	public int GetSpacing()
	{
		int result = spacing;
		return result;
	}

	public void SetSpacing(int num)
	{
		spacing = num;
	}

	public int GetLeftIndent()
	{
		int result = leftIndent;
		return result;
	}

	public void SetLeftIndent(int num)
	{
		leftIndent = num;
	}

	public int GetRightIndent()
	{
		int result = rightIndent;
		return result;
	}

	public void SetRightIndent(int num)
	{
		rightIndent = num;
	}

	public bool IsKeepWithNext()
	{
		bool result = keepWithNext;

		return result;
	}

	public void SetKeepWithNext(bool value)
	{
		keepWithNext = value;
	}

	public ContentSection GetSecondaryElements()
	{
		ContentSection result = secondaryElements;
		return result;
	}

	public ContentSection GetPrimaryElements()
	{
		ContentSection result = primaryElements;
		return result;
	}

	/// <summary>
	/// Font entry and color are assigned as they are, so both instances refer to the same entries.
	/// </summary>
	internal void CopyFrom(RtfTextProperties source)
	{
		indent = source.indent;
		indentReset = source.indentReset;
		language = source.language;
		bold = source.bold;
		outline = source.outline;
		fontEntry = source.fontEntry;
		color = source.color;
		fontSize = source.fontSize;
		italic = source.italic;
		allCaps = source.allCaps;
		strikethrough = source.strikethrough;
		underlineKind = source.underlineKind;
		borderKind = source.borderKind;
		superscript = source.superscript;
		subscript = source.subscript;
		keepTogether = source.keepTogether;
		noWrap = source.noWrap;
		spacing = source.spacing;
		keepWithNext = source.keepWithNext;
		leftIndent = source.leftIndent;
		rightIndent = source.rightIndent;
		// Each section is emptied first so items from an earlier state don't remain; the source's
		// items are then added to it, not cloned here.
		primaryElements.Clear();
		primaryElements.Items.AddRange(source.primaryElements.Items);
		secondaryElements.Clear();
		secondaryElements.Items.AddRange(source.secondaryElements.Items);
	}

	public void ResetDefaults()
	{
		indent = 0;
		indentReset = false;
		language = (LanguageId2)0;
		// One call clears bold, italic and strikethrough and sets underline to None, since Regular
		// has none of those bits.
		SetFontStyle(System.Drawing.FontStyle.Regular);
		color = null;
		fontSize = 24;
		fontEntry = null;
		outline = false;
		allCaps = false;
		borderKind = BorderKind.None;
		superscript = false;
		subscript = false;
		keepTogether = false;
		noWrap = false;
		spacing = 0;
		leftIndent = 0;
		rightIndent = 0;
		keepWithNext = false;
		primaryElements.Clear();
		secondaryElements.Clear();
	}

	/// <summary>
	/// Branches are tested in order and only the first match applies; options grouped by GetOrder
	/// take their value from the option's own default value, not from num, and an option matching
	/// no branch changes nothing.
	/// </summary>
	internal void ApplyControl(CommandSink commandSink, ConfigOption option, int num)
	{
		if (option.GetOrder() == 2)
		{
			// Any order 2 option selects a language by its default value, so num is ignored here.
			language = (LanguageId2)option.GetDefaultValue();
		}
		else if (option == ConfigOption.Bold)
		{
			bold = (num != 0);
		}
		else if (option == ConfigOption.Outline)
		{
			outline = (num != 0);
		}
		else if (option == ConfigOption.Font)
		{
			// num is an index into the document's font table; the entry found there is kept, not
			// the number.
			fontEntry = commandSink.GetDocument().GetFontTable()[num];
		}
		else if (option == ConfigOption.Color)
		{
			color = commandSink.GetDocument().GetColorTable().GetEntry(num);
		}
		else if (option == ConfigOption.FontSize)
		{
			fontSize = num;
		}
		else if (option == ConfigOption.Italic)
		{
			italic = (num != 0);
		}
		else if (option == ConfigOption.AllCaps)
		{
			allCaps = (num != 0);
		}
		else if (option == ConfigOption.Strikethrough)
		{
			strikethrough = (num != 0);
		}
		else if (option.GetOrder() == 3)
		{
			if (option == ConfigOption.UnderlineNone)
			{
				underlineKind = UnderlineKind.None;
			}
			else if (num != 0)
			{
				underlineKind = (UnderlineKind)option.GetDefaultValue();
			}
			else
			{
				underlineKind = UnderlineKind.None;
			}
		}
		else if (option.GetOrder() == 4)
		{
			borderKind = (BorderKind)option.GetDefaultValue();
		}
		else if (option == ConfigOption.IndentReset)
		{
			indentReset = true;
		}
		else if (option == ConfigOption.Indent)
		{
			indent = num;
		}
		else if (option.GetOrder() == 5)
		{
			indent = option.GetDefaultValue();
		}
		else if (option == ConfigOption.Superscript)
		{
			superscript = true;
		}
		else if (option == ConfigOption.Subscript)
		{
			subscript = true;
		}
		else if (option == ConfigOption.LeftIndent)
		{
			leftIndent = num;
		}
		else if (option == ConfigOption.RightIndent)
		{
			rightIndent = num;
		}
		else if (option == ConfigOption.Spacing)
		{
			spacing = num;
		}
		else if (option == ConfigOption.KeepWithNext)
		{
			keepWithNext = true;
		}
		else if (option == ConfigOption.KeepTogether)
		{
			keepTogether = true;
		}
		else if (option == ConfigOption.NoWrap)
		{
			noWrap = true;
		}
	}

	/// <summary>
	/// Only GroupElement items at the top of the section are opened, and inside each only
	/// FileInputStep children write text; everything else, including deeper nesting, is skipped.
	/// </summary>
	private static void AppendElements(System.Text.StringBuilder sb, ContentSection section)
	{
		foreach (FormatBase2 value in section.Items)
		{
			if (value is GroupElement)
			{
				GroupElement group = value as GroupElement;
				foreach (FormatBase2 value2 in group.Items)
				{
					if (value2 is FileInputStep)
					{
						FileInputStep step = value2 as FileInputStep;
						step.AppendText(sb);
					}
				}
			}
		}
	}

	internal override void WriteTo(CommandSink commandSink, System.Text.StringBuilder builder)
	{
		// Opens the prefix group, which is closed at GroupEnd before the body group starts.
		ConfigOption.GroupStart.AppendTo(builder);
		ConfigOption.PrefixGroup.AppendTo(builder);
		if (GetColor() != null)
		{
			ConfigOption.PrefixColor.AppendTo(builder, GetColor().GetIndex(), true);
		}
		else
		{
			ConfigOption.PrefixColor.AppendTo(builder, commandSink.GetDocument().GetDefaultColor().GetIndex(), true);
		}
		// Compared against the option's default rather than the literal 24, so the prefix omits
		// the size whenever it equals that default.
		if (GetFontSize() != ConfigOption.FontSize.GetDefaultValue())
		{
			ConfigOption.PrefixFontSize.AppendTo(builder, GetFontSize(), false);
		}
		ConfigOption.PrefixBold.AppendTo(builder, bold);
		ConfigOption.PrefixItalic.AppendTo(builder, italic);
		ConfigOption.PrefixOutline.AppendTo(builder, outline);
		ConfigOption.PrefixAllCaps.AppendTo(builder, allCaps);
		if (underlineKind != UnderlineKind.None)
		{
			// Only the four listed kinds write an underline option; any other value writes
			// nothing.
			switch (underlineKind)
			{
			case UnderlineKind.Single:
				ConfigOption.PrefixUnderlineSingle.AppendTo(builder);
				break;
			case UnderlineKind.Double:
				ConfigOption.PrefixUnderlineDouble.AppendTo(builder);
				break;
			case UnderlineKind.Dotted:
				ConfigOption.PrefixUnderlineDotted.AppendTo(builder);
				break;
			case UnderlineKind.Wave:
				ConfigOption.PrefixUnderlineWave.AppendTo(builder);
				break;
			}
		}
		ConfigOption.PrefixStrikethrough.AppendTo(builder, strikethrough);
		if (GetFontEntry() != null)
		{
			ConfigOption.PrefixFont.AppendTo(builder, GetFontEntry().GetIndex(), false);
		}
		// The space ends the last control option so the following text is not read as part of it.
		builder.Append(' ');
		// The prefix carries the secondary section's text if it has any items, otherwise the
		// primary's, never both.
		if (GetSecondaryElements().GetCount() > 0)
		{
			AppendElements(builder, GetSecondaryElements());
		}
		else if (GetPrimaryElements().GetCount() > 0)
		{
			AppendElements(builder, GetPrimaryElements());
		}
		ConfigOption.PrefixEnd.AppendTo(builder);
		ConfigOption.GroupEnd.AppendTo(builder);
		// Opens the body group, closed by the final GroupEnd at the end of this method.
		ConfigOption.GroupStart.AppendTo(builder);
		ConfigOption.BodyGroup.AppendTo(builder);
		ConfigOption.BodyReset.AppendTo(builder);
		// indentReset takes precedence, so an indent set alongside it is not written.
		if (indentReset)
		{
			ConfigOption.IndentReset.AppendTo(builder);
		}
		else
		{
			// Indent 10 and 11 map to their presets, and any other value, including 0, is written
			// through Indent with the number itself, for example indent 3 writes Indent with 3.
			switch (GetIndent())
			{
			case 10:
				ConfigOption.IndentPresetA.AppendTo(builder);
				break;
			case 11:
				ConfigOption.IndentPresetB.AppendTo(builder);
				break;
			default:
				ConfigOption.Indent.AppendTo(builder, GetIndent());
				break;
			}
		}
		if (language != (LanguageId2)0)
		{
			// Each value from 1 to 38 maps to its own option in order; this switch and LanguageId2
			// must be extended together for new values.
			switch (language)
			{
			case (LanguageId2)1:
				ConfigOption.Language1.AppendTo(builder);
				break;
			case (LanguageId2)2:
				ConfigOption.Language2.AppendTo(builder);
				break;
			case (LanguageId2)3:
				ConfigOption.Language3.AppendTo(builder);
				break;
			case (LanguageId2)4:
				ConfigOption.Language4.AppendTo(builder);
				break;
			case (LanguageId2)5:
				ConfigOption.Language5.AppendTo(builder);
				break;
			case (LanguageId2)6:
				ConfigOption.Language6.AppendTo(builder);
				break;
			case (LanguageId2)7:
				ConfigOption.Language7.AppendTo(builder);
				break;
			case (LanguageId2)8:
				ConfigOption.Language8.AppendTo(builder);
				break;
			case (LanguageId2)9:
				ConfigOption.Language9.AppendTo(builder);
				break;
			case (LanguageId2)10:
				ConfigOption.Language10.AppendTo(builder);
				break;
			case (LanguageId2)11:
				ConfigOption.Language11.AppendTo(builder);
				break;
			case (LanguageId2)12:
				ConfigOption.Language12.AppendTo(builder);
				break;
			case (LanguageId2)13:
				ConfigOption.Language13.AppendTo(builder);
				break;
			case (LanguageId2)14:
				ConfigOption.Language14.AppendTo(builder);
				break;
			case (LanguageId2)15:
				ConfigOption.Language15.AppendTo(builder);
				break;
			case (LanguageId2)16:
				ConfigOption.Language16.AppendTo(builder);
				break;
			case (LanguageId2)17:
				ConfigOption.Language17.AppendTo(builder);
				break;
			case (LanguageId2)18:
				ConfigOption.Language18.AppendTo(builder);
				break;
			case (LanguageId2)19:
				ConfigOption.Language19.AppendTo(builder);
				break;
			case (LanguageId2)20:
				ConfigOption.Language20.AppendTo(builder);
				break;
			case (LanguageId2)21:
				ConfigOption.Language21.AppendTo(builder);
				break;
			case (LanguageId2)22:
				ConfigOption.Language22.AppendTo(builder);
				break;
			case (LanguageId2)23:
				ConfigOption.Language23.AppendTo(builder);
				break;
			case (LanguageId2)24:
				ConfigOption.Language24.AppendTo(builder);
				break;
			case (LanguageId2)25:
				ConfigOption.Language25.AppendTo(builder);
				break;
			case (LanguageId2)26:
				ConfigOption.Language26.AppendTo(builder);
				break;
			case (LanguageId2)27:
				ConfigOption.Language27.AppendTo(builder);
				break;
			case (LanguageId2)28:
				ConfigOption.Language28.AppendTo(builder);
				break;
			case (LanguageId2)29:
				ConfigOption.Language29.AppendTo(builder);
				break;
			case (LanguageId2)30:
				ConfigOption.Language30.AppendTo(builder);
				break;
			case (LanguageId2)31:
				ConfigOption.Language31.AppendTo(builder);
				break;
			case (LanguageId2)32:
				ConfigOption.Language32.AppendTo(builder);
				break;
			case (LanguageId2)33:
				ConfigOption.Language33.AppendTo(builder);
				break;
			case (LanguageId2)34:
				ConfigOption.Language34.AppendTo(builder);
				break;
			case (LanguageId2)35:
				ConfigOption.Language35.AppendTo(builder);
				break;
			case (LanguageId2)36:
				ConfigOption.Language36.AppendTo(builder);
				break;
			case (LanguageId2)37:
				ConfigOption.Language37.AppendTo(builder);
				break;
			case (LanguageId2)38:
				ConfigOption.Language38.AppendTo(builder);
				break;
			}
		}
		if (GetColor() != null)
		{
			ConfigOption.Color.AppendTo(builder, GetColor().GetIndex(), true);
		}
		else
		{
			ConfigOption.Color.AppendTo(builder, commandSink.GetDocument().GetDefaultColor().GetIndex(), true);
		}
		// Unlike the prefix group, the size is always written here, even when it equals the
		// default.
		ConfigOption.FontSize.AppendTo(builder, fontSize, false);
		ConfigOption.Bold.AppendTo(builder, bold);
		ConfigOption.Italic.AppendTo(builder, italic);
		ConfigOption.Outline.AppendTo(builder, outline);
		ConfigOption.AllCaps.AppendTo(builder, allCaps);
		if (underlineKind != UnderlineKind.None)
		{
			switch (underlineKind)
			{
			case UnderlineKind.Single:
				ConfigOption.UnderlineSingle.AppendTo(builder);
				break;
			case UnderlineKind.Double:
				ConfigOption.UnderlineDouble.AppendTo(builder);
				break;
			case UnderlineKind.Dotted:
				ConfigOption.UnderlineDotted.AppendTo(builder);
				break;
			case UnderlineKind.Wave:
				ConfigOption.UnderlineWave.AppendTo(builder);
				break;
			}
		}
		ConfigOption.Strikethrough.AppendTo(builder, strikethrough);
		if (GetFontEntry() != null)
		{
			ConfigOption.Font.AppendTo(builder, GetFontEntry().GetIndex(), true);
		}
		else
		{
			// With no font entry the body still writes Font with index 0, using the false flag
			// instead of true.
			ConfigOption.Font.AppendTo(builder, 0, false);
		}
		ConfigOption.Superscript.AppendTo(builder, superscript);
		ConfigOption.Subscript.AppendTo(builder, subscript);
		ConfigOption.LeftIndent.AppendTo(builder, leftIndent, true);
		ConfigOption.RightIndent.AppendTo(builder, rightIndent);
		ConfigOption.KeepWithNext.AppendTo(builder, keepWithNext);
		ConfigOption.Spacing.AppendTo(builder, spacing);
		ConfigOption.KeepTogether.AppendTo(builder, keepTogether);
		ConfigOption.NoWrap.AppendTo(builder, noWrap);
		if (borderKind != BorderKind.None)
		{
			// Only Single and Double write a border option; other kinds write nothing.
			switch (borderKind)
			{
			case BorderKind.Single:
				ConfigOption.BorderSingle.AppendTo(builder);
				break;
			case BorderKind.Double:
				ConfigOption.BorderDouble.AppendTo(builder);
				break;
			}
		}
		// Secondary text comes before primary text, each in its own nested group with a space
		// after its option so the text is separated from it.
		if (GetSecondaryElements().GetCount() > 0)
		{
			ConfigOption.GroupStart.AppendTo(builder);
			ConfigOption.SecondaryText.AppendTo(builder);
			builder.Append(' ');
			AppendElements(builder, GetSecondaryElements());
			ConfigOption.GroupEnd.AppendTo(builder);
		}
		if (GetPrimaryElements().GetCount() > 0)
		{
			ConfigOption.GroupStart.AppendTo(builder);
			ConfigOption.PrimaryText.AppendTo(builder);
			builder.Append(' ');
			AppendElements(builder, GetPrimaryElements());
			ConfigOption.GroupEnd.AppendTo(builder);
		}
		// Closes the body group opened at GroupStart after the prefix group.
		ConfigOption.GroupEnd.AppendTo(builder);
	}
}
