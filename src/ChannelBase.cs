/// <summary>
/// Gets and sets a Channel, and sets an item, mode, flag, number and page format.
/// </summary>
internal interface ChannelBase
{
	void SetValue(Channel p0);

	Channel GetValue();

	void SetItem(Channel p0);

	void SetSource(DisplayMode p0);

	void SetFlag(bool p0);

	void SetNumber(double p0);

	void SetExtra(PageFormat p0);
}
