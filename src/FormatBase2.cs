using System.Text;

/// <summary>
/// Base of the rich-text model: a control word, a formatting state, a group or a run of text,
/// each of which writes itself as rich text.
/// </summary>
internal abstract class FormatBase2
{
	/// <summary>
	/// What kind of object this is.
	/// </summary>
	internal StateFlag wtx;

	/// <summary>
	/// Writes this object as rich text. The sink carries the state already written, so formatting
	/// states can write only what changed.
	/// </summary>
	internal abstract void WriteTo(CommandSink sink, StringBuilder builder);
}
