internal sealed class BackgroundLoader
{
	private System.Collections.ObjectModel.ReadOnlyCollection<NameIndexer> results;

	/// <summary>
	/// The worker is joined at once, so the constructor blocks, and the collector is read only
	/// after it has finished.
	/// </summary>
	internal BackgroundLoader(DocumentModel document, BuildOptions options, int flags)
	{
		ElementCollector collector = new ElementCollector(document, options, flags);
		System.Threading.Thread thread = new System.Threading.Thread(collector.ajhq);
		thread.Start();
		thread.Join();
		thread = null;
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
