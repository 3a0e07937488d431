/// <summary>
/// An object with a settable width and height that can be shown or hidden.
/// </summary>
internal interface ElementBase3
{
	double Height
	{
		get;
		set;
	}

	double Width
	{
		get;
		set;
	}

	void SetVisible(bool p0);
}
