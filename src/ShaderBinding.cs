/// <summary>
/// The destination a CommandSink frame was opened for.
/// </summary>
internal sealed class ShaderBinding
{
	private readonly ConfigOption destination;

	internal ShaderBinding(ConfigOption destination)
	{
		this.destination = destination;
	}

	internal ConfigOption Destination()
	{
		return destination;
	}
}
