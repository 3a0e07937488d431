/// <summary>
/// Inserting text at a position, read by one of the document readers (HTML, RTF, text).
/// </summary>
sealed partial class ReferenceResolver
{
	//find cells by expression - default context
	public ReferenceResolver ParseText(string text)
	{
		PlainTextReader parser = new PlainTextReader(this.ResolveAddress());
		System.Collections.Generic.IEnumerable<TreeNode> nodes = parser.ReadEntries(this.GetTarget().squ(), text, new DefaultParseOptions());
		ReferenceResolver resolver = this.ResolveAll(nodes).ujh();
		return resolver;
	}
	//find cells by expression - custom context
	public ReferenceResolver ParseTextWithAddress(string text, ViewSettings settings)
	{
		PlainTextReader parser = new PlainTextReader(settings);
		System.Collections.Generic.IEnumerable<TreeNode> nodes = parser.ReadEntries(this.GetTarget().squ(), text, new DefaultParseOptions());
		ReferenceResolver resolver = this.ResolveAll(nodes).ujh();
		return resolver;
	}
	//find cells by expression
	public ReferenceResolver ParseTextWithOptions(string text, DefaultParseOptions options)
	{
		PlainTextReader parser = new PlainTextReader(this.ResolveAddress());
		System.Collections.Generic.IEnumerable<TreeNode> nodes = parser.ReadEntries(this.GetTarget().squ(), text, options);
		ReferenceResolver resolver = this.ResolveAll(nodes).ujh();
		return resolver;
	}
	public ReferenceResolver ParseTextWithSettings(string text, RtfExportOptions options)
	{
		DefaultExportSettings settings = new DefaultExportSettings();
		System.Collections.Generic.IEnumerable<TreeNode> nodes = settings.ReadEntries(this.GetTarget().squ(), text, options);
		ReferenceResolver resolver = this.ResolveAll(nodes).ujh();
		return resolver;
	}
}
