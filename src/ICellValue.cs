using System.Drawing;

/// <summary>
/// The font of a run of characters: each property read from where the run starts and set over the
/// whole run.
/// </summary>
internal interface ICellValue
{
	string GetFontName();

	void SetFontName(string p0);

	double GetFontSize();

	void SetFontSize(double p0);

	int GetColorIndex();

	void SetColorIndex(int p0);

	Color GetColor();

	void SetColor(Color p0);

	bool GetBold();

	void SetBold(bool p0);

	bool GetItalic();

	void SetItalic(bool p0);

	bool GetStrikethrough();

	void SetStrikethrough(bool p0);

	bool GetSuperscript();

	void SetSuperscript(bool p0);

	bool GetSubscript();

	void SetSubscript(bool p0);

	UnderlineStyle GetUnderline();

	void SetUnderline(UnderlineStyle p0);

	bool GetOutline();

	void SetOutline(bool p0);

	bool GetShadow();

	void SetShadow(bool p0);

	byte GetCharSet();

	void SetCharSet(byte p0);

	byte GetFamily();

	void SetFamily(byte p0);
}
