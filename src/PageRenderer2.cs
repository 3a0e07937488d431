/*
 * Lays out and renders a document into pages, then adds header and footer text and writes the
 * result. RenderDocument first runs PrepareLayout, which measures header and footer widths and
 * fixes margins, size and orientation in the shared metrics. It then calls RenderPage repeatedly,
 * and each call builds a RenderedPage and adds it to the pages list. EmitPageTexts must run after
 * every page exists, because page-count fields are filled from the final number of pages. When
 * HasValidCode fails, extra overlay and mark content is added to the layout and to each page.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;

internal sealed class PageRenderer2 : RenderBase
{
	/// <summary>
	/// RenderedPage objects in render order; the index of a page here becomes its page number in
	/// header and footer text.
	/// </summary>
	private ArrayList pages;
	/// <summary>
	/// Shared layout state: PrepareLayout sets it, and RenderPage, BuildImageTag and EmitPageTexts
	/// read it. PageCount is incremented once per rendered page.
	/// </summary>
	private LayoutMetrics metrics;
	/// <summary>
	/// Holds the log path, where an empty string turns logging off, and the overlay list that
	/// RenderPage and PrepareLayout add to.
	/// </summary>
	private DocumentModel2 document;
	private TextPainter painter;
	private FontCache fontCache;
	private TemplateSet templates;
	private OutputWriter output;

	public PageRenderer2(RenderContext context, LayoutOptions options, string logPath)
		: base(context)
	{
		pages = new ArrayList();
		metrics = new LayoutMetrics(options);
		document = new DocumentModel2();
		document.LogPath = logPath;
		painter = new TextPainter(context);
		fontCache = new FontCache();
		templates = new TemplateSet(context);
		output = new OutputWriter(context);
		ReportLog.Write(StringTable.GetString2(1268163348));
		State = RendererState.Ready;
	}

	public void RenderDocument(RenderContext context, ArrayList items, PageInfo pageInfo, LayoutOptions options, TextPageSettings node)
	{
		if (document.LogPath != string.Empty)
		{
			AppendLog(StringTable.GetString2(1268165880) + DateTime.Now.ToString(StringTable.GetString2(1268163400)) + StringTable.GetString2(1268163382), document.LogPath);
		}

		PrepareLayout(context, items, painter, fontCache, pageInfo, options, node);

		// Result 0 or 1 renders another page and any other value stops. For example, a sequence 1,
		// 0, 2 renders three pages. Each call passes start 0.
		int result = 0;
		while (result == 0)
		{
			result = RenderPage(context, items, 0, pageInfo, options, node);
			if (result == 1)
			{
				result = 0;
			}
		}

		// The painter and templates are written only after all pages are rendered, so they include
		// everything the pages added.
		output.Write(painter);
		output.Write(templates);
	}

	public void AppendLog(string message, string path)
	{
		// Opens the file in append mode on each call. Any exception is swallowed, so an unwritable
		// log path never stops rendering.
		try
		{
			StreamWriter writer = new StreamWriter(path, true);
			writer.Write(message + StringTable.GetString2(1267872370));
			writer.Close();
		}
		catch (Exception)
		{
		}
	}

	private int RenderPage(RenderContext context, ArrayList items, int start, PageInfo pageInfo, LayoutOptions options, TextPageSettings node)
	{
		if (document.LogPath != string.Empty)
		{
			AppendLog(StringTable.GetString2(1268165862) + DateTime.Now.ToString(StringTable.GetString2(1268163400)) + StringTable.GetString2(1268163382), document.LogPath);
		}

		PageCanvas canvas = new PageCanvas();
		RenderedPage page = new RenderedPage(context, items, metrics, document, painter, fontCache, templates);
		page.Begin(context);
		page.Prepare(context);
		// The returned code drives the loop in RenderDocument and chooses which mark lines are
		// added below.
		int result = page.Render(context, canvas, start, pageInfo, options, node);
		page.SetSize(metrics.PageWidth, metrics.PageHeight);

		// Integer scale from page width. For example, a width of 612 gives 612/35 = 17, so the
		// overlay gets ScaleX 4.4, ScaleY 2.7, OffsetX 273 and OffsetY -16.3.
		int scale = (int)metrics.PageWidth / 35;

		if (!HasValidCode(node))
		{
			OverlayItem overlay = new OverlayItem();
			overlay.Kind = 5;
			overlay.ScaleX = 1f + 0.2f * scale;
			overlay.ScaleY = 1f + 0.1f * scale;
			overlay.OffsetX = 1 + 16 * scale;
			overlay.OffsetY = 0f - (1f + 0.9f * scale);
			overlay.Content.Append(StringTable.GetString2(1268165832));
			document.Overlays.Add(overlay);
		}

		metrics.PageCount++;

		// Result 2 adds two mark lines, one with last factor 1.5 and one with 0.2. Any other
		// result adds only the 0.2 line. Each line is followed by its own table string.
		if (!HasValidCode(node))
		{
			if (result == 2)
			{
				canvas.Content.Append(BuildMarkLine(StringTable.GetString2(1268165770), scale, 1.5f));
				canvas.Content.Append(StringTable.GetString2(1268165716));
				canvas.Content.Append(BuildMarkLine(StringTable.GetString2(1268165659), scale, 0.2f));
				canvas.Content.Append(StringTable.GetString2(1268165636));
			}
			else
			{
				canvas.Content.Append(BuildMarkLine(StringTable.GetString2(1268165659), scale, 0.2f));
				canvas.Content.Append(StringTable.GetString2(1268166116));
			}
		}

		page.End(context);
		pages.Add(page);
		return result;
	}

	/// <summary>
	/// Concatenates the prefix, the scale, 1 + 0.2*scale and 1 + lastFactor*scale, separated by
	/// table strings. For example, scale 17 with lastFactor 1.5 gives the numbers 17, 4.4 and 26.5.
	/// </summary>
	private static string BuildMarkLine(string prefix, int scale, float lastFactor)
	{
		return string.Concat(new string[]
		{
			prefix,
			Format(scale),
			StringTable.GetString2(1268165739),
			Format(1f + 0.2f * scale),
			StringTable.GetString2(1267884061),
			Format(1f + lastFactor * scale),
			StringTable.GetString2(1268165727)
		});
	}

	/// <summary>
	/// Computes an integer expression over the first eleven entries of LicenseCode and compares the
	/// quotient with 847. Any exception, such as a null or too-short code or a zero divisor, makes
	/// the method return false.
	/// </summary>
	private static bool HasValidCode(TextPageSettings node)
	{
		try
		{
			return (node.LicenseCode[0] * 7 + node.LicenseCode[10] * 13 / (node.LicenseCode[1] * 11 + 1) + node.LicenseCode[2] * 95 + node.LicenseCode[5] * 88 + node.LicenseCode[4] * 84 + node.LicenseCode[3] * 69 + node.LicenseCode[6] * 44 + node.LicenseCode[9] * 87 + node.LicenseCode[7] * 21 + node.LicenseCode[8] * 87)
				/ (node.LicenseCode[0] * 85 - node.LicenseCode[1] * 89 + node.LicenseCode[2] * 45 - node.LicenseCode[3] * 85 - node.LicenseCode[4] * 56 + node.LicenseCode[5] * 129 - node.LicenseCode[6] * 75 + node.LicenseCode[7] * 94 - node.LicenseCode[8] * 88 + node.LicenseCode[9] * 110 - node.LicenseCode[10] * 78) == 847;
		}
		catch
		{
			return false;
		}
	}

	/// <summary>
	/// Uses the invariant culture so that numbers in the output always use a dot as the decimal
	/// separator, whatever the machine's locale. The int scale also arrives here, boxed as
	/// IFormattable.
	/// </summary>
	private static string Format(IFormattable value)
	{
		return value.ToString(StringTable.GetString2(1268171640), CultureInfo.InvariantCulture);
	}

	public void EmitPageTexts(TextPageSettings node)
	{
		ReportLog.Write(StringTable.GetString2(1268166048));
		for (int i = 0; i < pages.Count; i++)
		{
			RenderedPage page = (RenderedPage)pages[i];
			ReportLog.Write(StringTable.GetString2(1267884061));
			ReportLog.Write(page.Describe());

			// Header text sits at the left margin, one font size below the top edge offset. For
			// example, page height 792, edge offset 20 and font size 12 give y = 760. Y counts up
			// from the bottom, so the footer is placed at y = edge offset.
			if (node.Header != string.Empty)
			{
				TextBuffer header = BuildImageTag(node.Header, metrics.LeftMargin, metrics.PageHeight - (int)node.EdgeOffset.Value - node.FontSize, metrics, node, i, true);
				page.Content.Body.Append(header);
			}

			if (node.Footer != string.Empty)
			{
				TextBuffer footer = BuildImageTag(node.Footer, metrics.LeftMargin, (int)node.EdgeOffset.Value, metrics, node, i, false);
				page.Content.Body.Append(footer);
			}

			// Flush runs for every page, even when neither header nor footer was appended.
			page.Content.Flush();
		}
		ReportLog.Write(StringTable.GetString2(1268163448));
	}

	public TextBuffer BuildImageTag(string text, float x, float y, LayoutMetrics layout, TextPageSettings node, int pageIndex, bool isHeader)
	{
		float offset = 0f;
		string content = ReplacePageFields(text, pageIndex);

		// Alignment code 3 pushes the text to the right margin and code 2 centres it by halving
		// that offset; any other code leaves it at x. For example, width 612, right margin 72 and
		// header width 100 give 440, or 220 for code 2. The widths come from PrepareLayout.
		if (node.Alignment.Code == 2 || node.Alignment.Code == 3)
		{
			if (isHeader)
			{
				offset = layout.PageWidth - layout.RightMargin - node.HeaderWidth;
			}
			else
			{
				offset = layout.PageWidth - layout.RightMargin - node.FooterWidth;
			}

			if (node.Alignment.Code == 2)
			{
				offset = offset / 2f;
			}
		}

		TextBuffer tag = new TextBuffer();
		tag.Append(StringTable.GetString2(1268166034));
		// Color channels are scaled from 0–255 to 0–1, so 255 becomes 1 and 128 becomes about
		// 0.502.
		tag.Append(Format(node.Color.R / 255f));
		tag.Append(StringTable.GetString2(1267884061));
		tag.Append(Format(node.Color.G / 255f));
		tag.Append(StringTable.GetString2(1267884061));
		tag.Append(Format(node.Color.B / 255f));
		tag.Append(StringTable.GetString2(1268166031));
		tag.Append(StringTable.GetString2(1268166020));
		tag.Append(Format(node.FontSize));
		tag.Append(StringTable.GetString2(1268166001));
		tag.Append(StringTable.GetString2(1268165998));
		tag.Append(Format(x + offset));
		tag.Append(StringTable.GetString2(1267884061));
		tag.Append(Format(y));
		tag.Append(StringTable.GetString2(1268165983));
		tag.Append(content);
		tag.Append(StringTable.GetString2(1268165963));
		tag.Append(StringTable.GetString2(1268165959));
		return tag;
	}

	private string ReplacePageFields(string text, int pageIndex)
	{
		// Two tokens are replaced with the total page count and two with the 1-based page number,
		// so pageIndex 0 shows as 1. The total is only correct once all pages are in the list.
		string result = text;
		result = result.Replace(StringTable.GetString2(1268165949), pages.Count.ToString());
		result = result.Replace(StringTable.GetString2(1267854795), pages.Count.ToString());
		result = result.Replace(StringTable.GetString2(1268165932), (pageIndex + 1).ToString());
		result = result.Replace(StringTable.GetString2(1267854808), (pageIndex + 1).ToString());
		return result;
	}

	public void LogSummary()
	{
		ReportLog.Write(StringTable.GetString2(1268126759));
		ReportLog.Write(pages.Count.ToString());
		ReportLog.Write(StringTable.GetString2(1268175262));
	}

	private float MeasureChar(byte c, string fontName, TextPageSettings node)
	{
		// Falls back to 760 units when no font-name key matches. Keys are tested in order and the
		// first match wins, so moving a key that is contained in another key changes which table
		// is used.
		int width = 760;
		GlyphWidthTable widths = new GlyphWidthTable();

		if (fontName.IndexOf(StringTable.GetString2(1268139346)) != -1)
		{
			width = widths.GetUniformWidthAlt2((char)c);
		}
		else if (fontName.IndexOf(StringTable.GetString2(1268139387)) != -1)
		{
			width = widths.GetUniformWidthAlt1((char)c);
		}
		else if (fontName.IndexOf(StringTable.GetString2(1268139368)) != -1)
		{
			width = widths.GetUniformWidthAlt3((char)c);
		}
		else if (fontName.IndexOf(StringTable.GetString2(1267856750)) != -1)
		{
			width = widths.GetUniformWidth((char)c);
		}
		else if (fontName.IndexOf(StringTable.GetString2(1268141464)) != -1)
		{
			width = widths.GetLatinWidthTableC((char)c);
		}
		else if (fontName.IndexOf(StringTable.GetString2(1268141517)) != -1)
		{
			width = widths.GetLatinWidthTableB((char)c);
		}
		else if (fontName.IndexOf(StringTable.GetString2(1268141488)) != -1)
		{
			width = widths.GetLatinWidthTableD((char)c);
		}
		else if (fontName.IndexOf(StringTable.GetString2(1267802881)) != -1)
		{
			width = widths.GetLatinWidthTableA((char)c);
		}
		else if (fontName.IndexOf(StringTable.GetString2(1267802308)) != -1)
		{
			width = widths.GetSymbolWidth((char)c);
		}
		else if (fontName.IndexOf(StringTable.GetString2(1268136969)) != -1)
		{
			width = widths.GetLatinWidthTableF((char)c);
		}
		else if (fontName.IndexOf(StringTable.GetString2(1268137013)) != -1)
		{
			width = widths.GetLatinWidthTableE((char)c);
		}
		else if (fontName.IndexOf(StringTable.GetString2(1268136996)) != -1)
		{
			width = widths.GetLatinWidthTableG((char)c);
		}
		else if (fontName.IndexOf(StringTable.GetString2(1268145231)) != -1)
		{
			width = widths.GetLatinWidthTableH((char)c);
		}
		else if (fontName.IndexOf(StringTable.GetString2(1268145211)) != -1)
		{
			width = widths.GetSpaceAwareWidth((char)c);
		}

		// Widths are in thousandths of the font size. For example, 760 units at size 12 gives
		// 9.12.
		return width * node.FontSize / 1000f;
	}

	private void PrepareLayout(RenderContext context, ArrayList items, TextPainter textPainter, FontCache cache, PageInfo pageInfo, LayoutOptions options, TextPageSettings node)
	{
		// Header and footer widths start at 10 and grow by the measured width of each character.
		// Casting a char to byte keeps only its low 8 bits before lookup. The overlay branch below
		// is reached only when both texts are empty.
		if (node.Header != string.Empty || node.Footer != string.Empty)
		{
			TextBuffer font = new TextBuffer(20);
			font.Append(node.Font.Definition);
			textPainter.Write(context, 0, font);
			font.Clear();

			node.FooterWidth = 10f;
			node.HeaderWidth = 10f;

			if (node.Header != string.Empty)
			{
				for (int i = 0; i < node.Header.Length; i++)
				{
					node.HeaderWidth = node.HeaderWidth + MeasureChar((byte)node.Header[i], node.Font.Name, node);
				}
			}

			if (node.Footer != string.Empty)
			{
				for (int i = 0; i < node.Footer.Length; i++)
				{
					node.FooterWidth = node.FooterWidth + MeasureChar((byte)node.Footer[i], node.Font.Name, node);
				}
			}
		}
		else if (!HasValidCode(node))
		{
			TextBuffer mark = new TextBuffer(20);
			mark.Append(StringTable.GetString2(1268137031));
			textPainter.Write(context, 0, mark);
			mark.Clear();
			// Adds an overlay with unit scales and offsets and kind 1.
			document.Overlays.Add(new OverlayItem(new TextBuffer(), 1f, 1f, 1f, 1f, 1));
		}

		// Only positive margins and page sizes other than -1 override the defaults already held in
		// metrics.
		if (options.LeftMargin.Value > 0f)
		{
			metrics.LeftMargin = options.LeftMargin.Value;
		}
		if (options.RightMargin.Value > 0f)
		{
			metrics.RightMargin = options.RightMargin.Value;
		}
		if (options.TopMargin.Value > 0f)
		{
			metrics.TopMargin = options.TopMargin.Value;
		}
		if (options.BottomMargin.Value > 0f)
		{
			metrics.BottomMargin = options.BottomMargin.Value;
		}
		if (options.PageSize.Height != -1f)
		{
			metrics.PageHeight = options.PageSize.Height;
		}
		if (options.PageSize.Width != -1f)
		{
			metrics.PageWidth = options.PageSize.Width;
		}

		// With 0 the orientation is left unchanged. With 1 only the first block runs, so width
		// ends no greater than height. With -1 only the second runs, so width ends no smaller than
		// height. Any other value runs both: 612x792 first stays as it is, then is swapped to
		// 792x612.
		if (options.Orientation.Value != 0)
		{
			if (options.Orientation.Value != -1)
			{
				if (metrics.PageWidth > metrics.PageHeight)
				{
					float swap = metrics.PageWidth;
					metrics.PageWidth = metrics.PageHeight;
					metrics.PageHeight = swap;
				}
			}
			if (options.Orientation.Value != 1)
			{
				if (metrics.PageWidth < metrics.PageHeight)
				{
					float swap = metrics.PageWidth;
					metrics.PageWidth = metrics.PageHeight;
					metrics.PageHeight = swap;
				}
			}
		}

		// Content size is computed after orientation, so margins apply to the final page shape.
		// The cursor starts at the top-left corner of the content area, with Y counted up from the
		// bottom edge.
		metrics.ContentWidth = metrics.PageWidth - metrics.RightMargin - metrics.LeftMargin;
		metrics.ContentHeight = metrics.PageHeight - metrics.TopMargin - metrics.BottomMargin;
		metrics.CursorX = metrics.LeftMargin;
		metrics.CursorY = metrics.PageHeight - metrics.TopMargin;
	}
}
