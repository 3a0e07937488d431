/// <summary>
/// Inserting text at a position, read by one of the document readers (HTML, RTF, text).
/// </summary>
sealed partial class ReferenceResolver
{
	//find cells by expression - default context
	public ReferenceResolver ParseText(string text)
	{
		FormulaParser parser = new FormulaParser(this.ResolveAddress());
		System.Collections.Generic.IEnumerable<TreeNode> nodes = parser.ParseText(this.GetTarget().squ(), text, new DefaultParseOptions());
		ReferenceResolver resolver = this.ResolveAll(nodes).ujh();
		return resolver;
	}
	//find cells by expression - custom context
	public ReferenceResolver ParseTextWithAddress(string text, ViewSettings settings)
	{
		FormulaParser parser = new FormulaParser(settings);
		System.Collections.Generic.IEnumerable<TreeNode> nodes = parser.ParseText(this.GetTarget().squ(), text, new DefaultParseOptions());
		ReferenceResolver resolver = this.ResolveAll(nodes).ujh();
		return resolver;
	}
	//find cells by expression
	public ReferenceResolver ParseTextWithOptions(string text, DefaultParseOptions options)
	{
		FormulaParser parser = new FormulaParser(this.ResolveAddress());
		System.Collections.Generic.IEnumerable<TreeNode> nodes = parser.ParseText(this.GetTarget().squ(), text, options);
		ReferenceResolver resolver = this.ResolveAll(nodes).ujh();
		return resolver;
	}
	public ReferenceResolver ParseTextLegacy(string text, LegacyParseOptions options)
	{
		RtfImporter importer = new RtfImporter();
		System.Collections.Generic.IEnumerable<TreeNode> nodes = importer.ParseText(this.GetTarget().squ(), text, options);
		ReferenceResolver resolver = this.ResolveAll(nodes).ujh();
		return resolver;
	}
	public ReferenceResolver ParseTextWithSettings(string text, RtfExportOptions options)
	{
		DefaultExportSettings settings = new DefaultExportSettings();
		System.Collections.Generic.IEnumerable<TreeNode> nodes = settings.ParseText(this.GetTarget().squ(), text, options);
		ReferenceResolver resolver = this.ResolveAll(nodes).ujh();
		return resolver;
	}
}
