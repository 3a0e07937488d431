/*
 * Static registry of character substitution tables, keyed by lowercased name, each mapping an
 * input char to the Unicode char to show in its place. The static constructor fills two tables
 * once, before first use, and GetMappings hands out the registry itself, so a change by one caller
 * is seen by every later caller. A char with no entry has no substitution in these tables.
 */
using System.Collections.Generic;

internal static class CharMappings
{
	/// <summary>
	/// Outer key is the lowercased table name; entries are added only through AddMapping.
	/// </summary>
	private static Dictionary<string, Dictionary<char, char>> mappings;

	static CharMappings()
	{
		mappings = new Dictionary<string, Dictionary<char, char>>();
		// Here the private-use code and, for letters and several symbols, the plain ASCII code map
		// to the same output, so text in either encoding gives one result.
		Dictionary<char, char> symbol = AddMapping(StringTable.GetString2(1267851405));
		// Each private-use key is the ASCII code plus 0xF000, e.g. U+F041 sits beside 'A' (0x41).
		symbol['\uF020'] = ' ';
		symbol['\uF021'] = '!';
		symbol['\uF022'] = '∀';
		symbol['"'] = '∀';
		symbol['\uF023'] = '#';
		symbol['\uF024'] = '∃';
		symbol['$'] = '∃';
		symbol['\uF025'] = '%';
		symbol['\uF026'] = '&';
		symbol['\uF027'] = '∋';
		symbol['\''] = '∋';
		symbol['\uF028'] = '(';
		symbol['\uF029'] = ')';
		symbol['\uF02A'] = '∗';
		symbol['*'] = '∗';
		symbol['\uF02B'] = '+';
		symbol['\uF02C'] = ',';
		symbol['\uF02D'] = '−';
		symbol['-'] = '−';
		symbol['\uF02E'] = '.';
		symbol['\uF02F'] = '/';
		// Digits and most punctuation appear only in private-use form and map back to plain ASCII;
		// their ASCII forms have no entry.
		symbol['\uF030'] = '0';
		symbol['\uF031'] = '1';
		symbol['\uF032'] = '2';
		symbol['\uF033'] = '3';
		symbol['\uF034'] = '4';
		symbol['\uF035'] = '5';
		symbol['\uF036'] = '6';
		symbol['\uF037'] = '7';
		symbol['\uF038'] = '8';
		symbol['\uF039'] = '9';
		symbol['\uF03A'] = ':';
		symbol['\uF03B'] = ';';
		symbol['\uF03C'] = '<';
		symbol['\uF03D'] = '=';
		symbol['\uF03E'] = '>';
		symbol['\uF03F'] = '?';
		symbol['\uF040'] = '≅';
		symbol['@'] = '≅';
		symbol['\uF041'] = 'Α';
		symbol['A'] = 'Α';
		symbol['\uF042'] = 'Β';
		symbol['B'] = 'Β';
		symbol['\uF043'] = 'Χ';
		symbol['C'] = 'Χ';
		symbol['\uF044'] = 'Δ';
		symbol['D'] = 'Δ';
		symbol['\uF045'] = 'Ε';
		symbol['E'] = 'Ε';
		symbol['\uF046'] = 'Φ';
		symbol['F'] = 'Φ';
		symbol['\uF047'] = 'Γ';
		symbol['G'] = 'Γ';
		symbol['\uF048'] = 'Η';
		symbol['H'] = 'Η';
		symbol['\uF049'] = 'Ι';
		symbol['I'] = 'Ι';
		symbol['\uF04A'] = 'ϑ';
		symbol['J'] = 'ϑ';
		symbol['\uF04B'] = 'Κ';
		symbol['K'] = 'Κ';
		symbol['\uF04C'] = 'Λ';
		symbol['L'] = 'Λ';
		symbol['\uF04D'] = 'Μ';
		symbol['M'] = 'Μ';
		symbol['\uF04E'] = 'Ν';
		symbol['N'] = 'Ν';
		symbol['\uF04F'] = '\u243D';
		symbol['O'] = 'Ο';
		symbol['\uF050'] = 'Π';
		symbol['P'] = 'Π';
		symbol['\uF051'] = 'Θ';
		symbol['Q'] = 'Θ';
		symbol['\uF052'] = 'Ρ';
		symbol['R'] = 'Ρ';
		symbol['\uF053'] = 'Σ';
		symbol['S'] = 'Σ';
		symbol['\uF054'] = 'Τ';
		symbol['T'] = 'Τ';
		symbol['\uF055'] = 'Υ';
		symbol['U'] = 'Υ';
		// A few Latin-1 codes are mapped too, such as the middle dot to a bullet.
		symbol['·'] = '•';
		symbol['p'] = 'π';
		symbol['\uF070'] = 'π';
		symbol['Î'] = '∈';
		symbol['\uF077'] = 'ω';
		symbol['w'] = 'ω';
		symbol['\uF0CE'] = '∈';
		// The second table keys on ASCII and Latin-1 codes, including the C1 control range, and
		// maps each to one symbol; unlisted codes have no entry.
		Dictionary<char, char> dingbats = AddMapping(StringTable.GetString2(1267851421));
		dingbats[' '] = ' ';
		dingbats['"'] = '✂';
		dingbats['#'] = '✁';
		dingbats[')'] = '✆';
		dingbats['6'] = '⌛';
		dingbats['>'] = '✇';
		dingbats['?'] = '✍';
		dingbats['A'] = '✌';
		dingbats['E'] = '☜';
		dingbats['F'] = '☞';
		dingbats['G'] = '☝';
		dingbats['H'] = '☟';
		dingbats['J'] = '☺';
		dingbats['L'] = '☹';
		dingbats['N'] = '☠';
		dingbats['Q'] = '✈';
		dingbats['R'] = '☼';
		dingbats['T'] = '❄';
		dingbats['V'] = '✞';
		dingbats['X'] = '✠';
		dingbats['Y'] = '✡';
		dingbats['Z'] = '☪';
		dingbats['['] = '☯';
		dingbats['\\'] = 'ॐ';
		dingbats[']'] = '☸';
		dingbats['^'] = '♈';
		dingbats['_'] = '♉';
		dingbats['`'] = '♊';
		dingbats['a'] = '♋';
		dingbats['b'] = '♌';
		dingbats['c'] = '♍';
		dingbats['d'] = '♎';
		dingbats['e'] = '♏';
		dingbats['f'] = '♐';
		dingbats['g'] = '♑';
		dingbats['h'] = '♒';
		dingbats['i'] = '♓';
		dingbats['l'] = '●';
		dingbats['n'] = '■';
		dingbats['o'] = '□';
		dingbats['q'] = '❑';
		dingbats['r'] = '❒';
		dingbats['s'] = '⬧';
		dingbats['t'] = '⧫';
		dingbats['u'] = '◆';
		dingbats['v'] = '❖';
		dingbats['w'] = '⬥';
		dingbats['x'] = '⌧';
		dingbats['z'] = '⌘';
		// Codes 0x80 to 0x8A give the circled digits zero to ten, and 0x8B to 0x95 the negative
		// circled digits zero to ten.
		dingbats['\u0080'] = '⓪';
		dingbats['\u0081'] = '①';
		dingbats['\u0082'] = '②';
		dingbats['\u0083'] = '③';
		dingbats['\u0084'] = '④';
		dingbats['\u0085'] = '⑤';
		dingbats['\u0086'] = '⑥';
		dingbats['\u0087'] = '⑦';
		dingbats['\u0088'] = '⑧';
		dingbats['\u0089'] = '⑨';
		dingbats['\u008a'] = '⑩';
		dingbats['\u008b'] = '⓿';
		dingbats['\u008c'] = '❶';
		dingbats['\u008d'] = '❷';
		dingbats['\u008e'] = '❸';
		dingbats['\u008f'] = '❹';
		dingbats['\u0090'] = '❺';
		dingbats['\u0091'] = '❻';
		dingbats['\u0092'] = '❼';
		dingbats['\u0093'] = '❽';
		dingbats['\u0094'] = '❾';
		dingbats['\u0095'] = '❿';
		dingbats['\u009e'] = '·';
		dingbats['\u009f'] = '•';
		dingbats['\u00a0'] = '▪';
		dingbats['¡'] = '⚪';
		dingbats['¤'] = '◉';
		dingbats['¥'] = '◎';
		dingbats['§'] = '▪';
		dingbats['¨'] = '◻';
		dingbats['ª'] = '✦';
		dingbats['«'] = '★';
		dingbats['¬'] = '✶';
		dingbats['\u00ad'] = '✴';
		dingbats['®'] = '✹';
		dingbats['¯'] = '✵';
		dingbats['±'] = '⌖';
		dingbats['²'] = '⟡';
		dingbats['³'] = '⌑';
		dingbats['µ'] = '✪';
		dingbats['¶'] = '✰';
		dingbats['Õ'] = '⌫';
		dingbats['Ö'] = '⌦';
		dingbats['ï'] = '⇦';
		dingbats['ð'] = '⇨';
		dingbats['ñ'] = '⇧';
		dingbats['ò'] = '⇩';
		dingbats['ó'] = '⬄';
		dingbats['ô'] = '⇳';
		dingbats['õ'] = '⬀';
		dingbats['ö'] = '⬁';
		dingbats['÷'] = '⬃';
		dingbats['ø'] = '⬂';
		dingbats['ü'] = '✔';
	}

	/// <summary>
	/// Returns the live registry, not a copy.
	/// </summary>
	public static Dictionary<string, Dictionary<char, char>> GetMappings()
	{
		return mappings;
	}

	/// <summary>
	/// The name is lowercased first, so two names differing only in case collide; Dictionary.Add
	/// throws ArgumentException on such a duplicate, which would make the static constructor throw
	/// and leave the class unusable.
	/// </summary>
	private static Dictionary<char, char> AddMapping(string name)
	{
		Dictionary<char, char> dictionary = new Dictionary<char, char>();
		mappings.Add(name.ToLower(), dictionary);
		return dictionary;
	}
}
