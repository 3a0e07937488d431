/// <summary>
/// Gives out its stream only once. GetStream, Open and GetStreamObject return it, and SetStream
/// copies it into target and then disposes it. MarkUsed, called first on each path, lets only the
/// first call through under a lock and throws on any later one.
/// </summary>
sealed class SingleUseStreamHolder : IStreamHolder, IStreamSource {
	System.IO.Stream stream;
	bool used = false;

	public SingleUseStreamHolder(System.IO.Stream stream) {
		this.stream = stream;
	}

	public System.IO.Stream GetStream() {
		MarkUsed();
		return stream;
	}

	System.IO.Stream IStreamSource.Open() {
		return GetStream();
	}

	public void SetStream(System.IO.Stream target) {
		MarkUsed();
		StreamUtil.PipeAll(stream, target);
		stream.Dispose();
	}

	public object GetStreamObject() {
		return GetStream();
	}

	private void MarkUsed() {
		lock (this) {
			if (this.used)
				throw new System.InvalidOperationException(StringTable.GetString2(1267756024));

			used = true;
		}
	}
}
