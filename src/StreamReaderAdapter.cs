/*
 * Wraps a SourceHandle2. CreateBuffer wraps a new BufferWrapper around source.jqk() on each call,
 * and the GetSettingsCore override returns the source's ahxx() result through GetInnerReader.
 */
using System.CodeDom.Compiler;

internal sealed class StreamReaderAdapter : SignerBase2 {

	private SourceHandle2 source;

	public StreamReaderAdapter(SourceHandle2 source) : base() {
		this.source = source;
	}

	public BufferWrapper CreateBuffer() {
		BufferWrapper result = new BufferWrapper(this.source.jqk());
		return result;
	}

	public ExtensionData GetInnerReader() {
		ExtensionData result = this.source.ahxx();
		return result;
	}

	protected override ExtensionData GetSettingsCore() {
		ExtensionData result = this.GetInnerReader();
		return result;
	}
}
