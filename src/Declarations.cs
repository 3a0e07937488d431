/*
 * Declares internal contracts, callbacks and enums with no executable logic, so all behavior lives
 * in implementers. Some interfaces overlap, such as IFormatSetter with IFormatCollection and
 * IIndexedRange with IIndexedEditableRange, letting one class serve both with a single method per
 * shared signature. The range interfaces extend ChildList and IEnumerable and re-declare members
 * with new. Every enum value is explicit, so renumbering changes the meaning of stored or compared
 * values.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;



internal interface IRowColumnInfo
{
	int Row
	{
		get;
	}

	int Column
	{
		get;
	}

	void SetText(string p0);

	void SetFlag(bool p0);
}


internal delegate void RangeChangedHandler(int p0, int p1);


/// <summary>
/// Seek returns another ITextCursor rather than a bool, so lookups can be chained. TryFind follows
/// the Try pattern, with its result in an out object that callers must cast to use.
/// </summary>
internal interface ITextCursor
{
	bool MoveNext();

	bool TryFind(string p0, out object p1);

	ITextCursor Seek(string p0);

	string ReadText();
}


internal interface IStreamCipher
{
	void Begin(Element p0);

	void WriteByte(byte p0);

	void WriteBytes(byte[] p0, int p1, int p2);

	int WriteAt(byte[] p0, int p1);
}


internal interface IChecksumSink : IByteSink2
{
	void Commit(byte[] p0);
}



/// <summary>
/// The new modifier hides same-signature members from ChildList or IEnumerable. A call through an
/// IWritableRange reference binds to these declarations, and a call through a base reference binds
/// to the base ones, so an implementer may map them separately.
/// </summary>
internal interface IWritableRange : ChildList, IEnumerable
{
	new void Clear();

	void SetLocked(bool p0);

	new IEnumerator GetEnumerator();
}


internal interface IEditableRange : ChildList, IEnumerable
{
	void SetEditable(bool p0);

	new IEnumerator GetEnumerator();
}


/// <summary>
/// SpecialName only sets a metadata flag on SetItem; C# callers still invoke it as an ordinary
/// method taking an int.
/// </summary>
internal interface IIndexedRange : ChildList, IEnumerable
{
	[SpecialName]
	new void SetItem(int index);

	new void Reset();

	new void Refresh();

	void SetVisible(bool p0);

	new IEnumerator GetEnumerator();
}


/// <summary>
/// Declares exactly the same members as IIndexedRange but is a separate type. An object typed as
/// one cannot be passed where the other is expected unless its class implements both.
/// </summary>
internal interface IIndexedEditableRange : ChildList, IEnumerable
{
	[SpecialName]
	new void SetItem(int index);

	new void Reset();

	new void Refresh();

	void SetVisible(bool p0);

	new IEnumerator GetEnumerator();
}


internal interface IFormatSetter
{
	void SetColor(Color p0);

	void SetColorIndex(int p0);

	void SetFillColor(Color p0);

	void SetFormat(FillPattern p0);
}


/// <summary>
/// IndexerName makes the compiler emit this indexer as a property named Entries, which is the name
/// reflection and other .NET languages see; C# code still indexes with brackets.
/// </summary>
internal interface IFormatCollection
{
	[IndexerName("Entries")]
	BindingBase this[ValueKey index]
	{
		get;
	}

	/// <summary>
	/// SetColor and SetColorIndex have the same signatures as in IFormatSetter, so a class
	/// implementing both interfaces can serve both with one public method each.
	/// </summary>
	void SetColor(Color p0);

	void SetColorIndex(int p0);

	void SetColorFromBrush(SecondaryPayload p0);

	void SetColorFromPattern(PrimaryPayload p0);
}







internal interface IBufferWriter
{
	void Write(byte[] p0, int p1, int p2);

	void Write(Stream p0);

	void Flush();
}


internal interface IPayloadFactory
{
	GroupDefinition Create(Expression2 p0, AlgorithmParameters p1, byte[] p2);
}




internal interface IEncoder
{
	byte[] EncodeString(string p0, string p1);

	byte[] EncodeChar(char p0, string p1);

	string EncodeBytes(byte[] p0, string p1);
}




public enum AlphaMode
{
	/// <summary>
	/// Unspecified
	/// </summary>
	UNSPECIFIED = 0,
	/// <summary>
	/// Associated-Alpha Image data
	/// </summary>
	ASSOCALPHA = 1,
	/// <summary>
	/// Unassociated-Alpha Image data
	/// </summary>
	UNASSALPHA = 2
}



/// <summary>
/// Values are distinct powers of two, so they can be combined with bitwise OR; for example,
/// REDUCEDIMAGE | MASK gives 5. No member has the value 0.
/// </summary>
public enum SubfileType
{
	REDUCEDIMAGE = 1,
	PAGE = 2,
	MASK = 4
}


/// <summary>
/// No member is 0, so default(BitOrder) and an uninitialized field hold a value outside the named
/// set.
/// </summary>
public enum BitOrder
{
	MSB2LSB = 1,
	LSB2MSB = 2
}


internal interface IBinaryWriter
{
	void WriteBytes(byte[] p0);

	void WriteLong(long p0);

	void WriteRaw(byte[] p0);

	void WriteRange(byte[] p0, int p1, int p2);
}


internal interface ILogWriter
{
	void Log(int p0, string p1);

	void LogRange(string p0, int p1, int p2);

	void Flush();
}


internal interface ILogSink
{
	void Write(int p0, int p1, string p2);

	void Write(int p0, string p1);

	void Write();
}


internal interface IFileStreamProvider : IStreamProvider
{
	Stream GetStream();
}


internal interface IWorksheet
{
	[IndexerName("Shapes")]
	ElementBase3 this[int index]
	{
		get;
	}

	int GetCount();

	IShape Open(string p0);

	IShape OpenStream(Stream p0);

	IShape OpenBitmap(Bitmap p0);
}


internal delegate int CellVisitor(int p0);


/// <summary>
/// Members run consecutively from 0 to 162 with Undefined at 163. A named property cast to int can
/// therefore index a 163-entry array, and Undefined equals the count of named properties.
/// </summary>
internal enum CssProperty
{
	accelerator = 0,
	azimuth = 1,
	background = 2,
	background_attachment = 3,
	background_color = 4,
	background_image = 5,
	background_position = 6,
	background_position_x = 7,
	background_position_y = 8,
	background_repeat = 9,
	behavior = 10,
	border = 11,
	border_bottom = 12,
	border_bottom_color = 13,
	border_bottom_style = 14,
	border_bottom_width = 15,
	border_collapse = 16,
	border_color = 17,
	border_left = 18,
	border_left_color = 19,
	border_left_style = 20,
	border_left_width = 21,
	border_right = 22,
	border_right_color = 23,
	border_right_style = 24,
	border_right_width = 25,
	border_spacing = 26,
	border_style = 27,
	border_top = 28,
	border_top_color = 29,
	border_top_style = 30,
	border_top_width = 31,
	border_width = 32,
	bottom = 33,
	caption_side = 34,
	clear = 35,
	clip = 36,
	color = 37,
	content = 38,
	counter_increment = 39,
	counter_reset = 40,
	cue = 41,
	cue_after = 42,
	cue_before = 43,
	cursor = 44,
	direction = 45,
	display = 46,
	elevation = 47,
	empty_cells = 48,
	filter = 49,
	/// <summary>
	/// The trailing underscore is needed because float is a C# keyword and cannot be a bare
	/// identifier.
	/// </summary>
	float_ = 50,
	font = 51,
	font_family = 52,
	font_size = 53,
	font_size_adjust = 54,
	font_stretch = 55,
	font_style = 56,
	font_variant = 57,
	font_weight = 58,
	height = 59,
	ime_mode = 60,
	include_source = 61,
	layer_background_color = 62,
	layer_background_image = 63,
	layout_flow = 64,
	layout_grid = 65,
	layout_grid_char = 66,
	layout_grid_char_spacing = 67,
	layout_grid_line = 68,
	layout_grid_mode = 69,
	layout_grid_type = 70,
	left = 71,
	letter_spacing = 72,
	line_break = 73,
	line_height = 74,
	list_style = 75,
	list_style_image = 76,
	list_style_position = 77,
	list_style_type = 78,
	margin = 79,
	margin_bottom = 80,
	margin_left = 81,
	margin_right = 82,
	margin_top = 83,
	marker_offset = 84,
	marks = 85,
	max_height = 86,
	max_width = 87,
	min_height = 88,
	min_width = 89,
	orphans = 90,
	outline = 91,
	outline_color = 92,
	outline_style = 93,
	outline_width = 94,
	overflow = 95,
	overflow_X = 96,
	overflow_Y = 97,
	padding = 98,
	padding_bottom = 99,
	padding_left = 100,
	padding_right = 101,
	padding_top = 102,
	page = 103,
	page_break_after = 104,
	page_break_before = 105,
	page_break_inside = 106,
	pause = 107,
	pause_after = 108,
	pause_before = 109,
	pitch = 110,
	pitch_range = 111,
	play_during = 112,
	position = 113,
	quotes = 114,
	richness = 115,
	right = 116,
	ruby_align = 117,
	ruby_overhang = 118,
	ruby_position = 119,
	size = 120,
	speak = 121,
	speak_header = 122,
	speak_numeral = 123,
	speak_punctuation = 124,
	speech_rate = 125,
	stress = 126,
	scrollbar_arrow_color = 127,
	scrollbar_base_color = 128,
	scrollbar_dark_shadow_color = 129,
	scrollbar_face_color = 130,
	scrollbar_highlight_color = 131,
	scrollbar_shadow_color = 132,
	scrollbar_3d_light_color = 133,
	scrollbar_track_color = 134,
	table_layout = 135,
	text_align = 136,
	text_align_last = 137,
	text_decoration = 138,
	text_indent = 139,
	text_justify = 140,
	text_overflow = 141,
	text_shadow = 142,
	text_transform = 143,
	text_autospace = 144,
	text_kashida_space = 145,
	text_underline_position = 146,
	top = 147,
	unicode_bidi = 148,
	_use_link_source = 149,
	vertical_align = 150,
	visibility = 151,
	voice_family = 152,
	volume = 153,
	white_space = 154,
	widows = 155,
	width = 156,
	word_break = 157,
	word_spacing = 158,
	word_wrap = 159,
	writing_mode = 160,
	z_index = 161,
	zoom = 162,
	Undefined = 163
}




internal interface IStreamCipher2
{
	void Begin(bool p0, Element p1);

	int Process(byte p0, byte[] p1, int p2);

	int ProcessBlock(byte[] p0, int p1, int p2, byte[] p3, int p4);

	int ProcessAt(byte[] p0, int p1);

	int ProcessCount(int p0);

	int GetBlockSize(int p0);
}
