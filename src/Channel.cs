using System.Drawing;

internal interface Channel
{
	/// <summary>
	/// The colour as a shape's property holds it ([MS-ODRAW] OfficeArtCOLORREF); a shape's line and
	/// fill copy colours from one another through it.
	/// </summary>
	uint Value
	{
		get;
		set;
	}

	void SetBorderIndex(int p0);

	void SetBorderColor(Color p0);
}
