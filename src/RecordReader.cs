/*
 * Exposes data from the IDataSource given at construction as record values, with each method
 * reading from that source and adjusting or wrapping the result. GetSettingsCore gives the base
 * class the same settings.
 */
using System;

internal sealed class RecordReader : SignerBase2
{
	public RecordReader(IDataSource source)
	{
		this.source = source;
	}

	/// <summary>
	/// One past the value read from the source's options; a value of 4 gives 5.
	/// </summary>
	public int NextSequence()
	{
		return this.source.GetOptions().GetValue().xkv() + 1;
	}

	public Record CreateRecord()
	{
		return new Record(this.source.GetKey());
	}

	public DateTime GetTimestamp()
	{
		return this.source.GetValue().ajww();
	}

	/// <summary>
	/// The array length comes from GetCount, and each child passes through Converter.jwz before
	/// being wrapped.
	/// </summary>
	public Item3[] GetItems()
	{
		ArgumentList list = this.source.GetChildren();
		Item3[] array = new Item3[list.GetCount()];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = new Item3(Converter.jwz(list[i]));
		}
		return array;
	}

	public ExtensionData GetSettings()
	{
		return this.source.GetExtra();
	}

	protected override ExtensionData GetSettingsCore()
	{
		return this.GetSettings();
	}

	internal readonly IDataSource source;
}
