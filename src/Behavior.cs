/// <summary>
/// Gets and sets a Channel, sets another Channel, and sets a flag.
/// </summary>
internal interface Behavior
{
	void SetValue(Channel p0);

	Channel GetValue();

	void SetItem(Channel p0);

	void SetFlag(bool p0);
}
