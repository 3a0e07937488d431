/// <summary>
/// Inserting text read by the RTF reader (RtfImporter), which is not in the build yet.
/// </summary>
sealed partial class ReferenceResolver
{
	public ReferenceResolver ParseTextLegacy(string text, LegacyParseOptions options)
	{
		RtfImporter importer = new RtfImporter();
		System.Collections.Generic.IEnumerable<TreeNode> nodes = importer.ParseText(this.GetTarget().squ(), text, options);
		ReferenceResolver resolver = this.ResolveAll(nodes).ujh();
		return resolver;
	}
}
