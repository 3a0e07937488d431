internal sealed class BackgroundLoader
{
	private System.Collections.ObjectModel.ReadOnlyCollection<NameIndexer> results;

	/// <summary>
	/// The worker is joined at once, so the constructor blocks, and the collector is read only
	/// after it has finished. What the worker throws is thrown here, to the caller.
	/// </summary>
	internal BackgroundLoader(DocumentModel document, BuildOptions options, int flags)
	{
		ElementCollector collector = new ElementCollector(document, options, flags);
		System.Exception failure = null;
		System.Threading.Thread thread = new System.Threading.Thread(() =>
		{
			try { collector.ajhq(); }
			catch (System.Exception e) { failure = e; }
		});
		thread.Start();
		thread.Join();
		thread = null;
		if (failure != null)
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failure).Throw();
		var temp = new System.Collections.Generic.List<NameIndexer>();
		foreach (XmlElement2 item in collector.Elements())
		{
			temp.Add(new NameIndexer(item));
		}

		results = new System.Collections.ObjectModel.ReadOnlyCollection<NameIndexer>(temp);
	}

	public System.Collections.ObjectModel.ReadOnlyCollection<NameIndexer> GetResults()
	{
		System.Collections.ObjectModel.ReadOnlyCollection<NameIndexer> result = results;
		return result;
	}

}
