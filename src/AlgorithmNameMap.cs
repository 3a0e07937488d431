/*
 * Keeps a fixed two-way lookup between text names and FillOrigin values. The static constructor
 * loads every pair into one dictionary before any member of the class is first used, taking each
 * name from StringTable. FindKind answers name-to-value queries with a hashed lookup and reports a
 * miss as null. FindName walks the same pairs to go the other way and reports a miss as a null
 * string. Nothing shown adds or removes pairs after construction, so both methods read the same
 * table for the life of the program.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal static class AlgorithmNameMap
{
	/// <summary>
	/// Keys are the resolved names, compared with the default ordinal, case-sensitive string
	/// comparer, so a name that differs from a stored key only in letter case is a miss. Values
	/// need not be distinct: Kind52 is stored under two different names.
	/// </summary>
	private static Dictionary<String, FillOrigin> nameToKind;

	/// <summary>
	/// Runs once, on first access to the class. Dictionary.Add throws on a key already present, so
	/// if two of the ids below ever resolved to the same string, the type would fail to initialize
	/// and every later call into it would throw TypeInitializationException.
	/// </summary>
	static AlgorithmNameMap()
	{
		// The table is built fresh here, and the field is not reassigned afterwards in the shown
		// code, so both lookups read from this single instance.
		nameToKind = new System.Collections.Generic.Dictionary<String, FillOrigin>();

		// Each call resolves one name id through StringTable and pairs it with one FillOrigin
		// member. Insertion order has no effect on FindKind. For FindName it can matter only where
		// one value is stored under more than one name, because FindName returns the first pair
		// its scan meets.
		nameToKind.Add(StringTable.GetString2(1267762807), FillOrigin.Kind19);
		// Each line is independent, so an entry can be added or removed on its own, provided its
		// name id resolves to a string not already used as a key.
		nameToKind.Add(StringTable.GetString2(1267812484), FillOrigin.Kind202);
		nameToKind.Add(StringTable.GetString2(1267765213), FillOrigin.Kind4);
		nameToKind.Add(StringTable.GetString2(1267812470), FillOrigin.Kind5);
		// Kind0 comes after Kind19, Kind202, Kind4 and Kind5, so the list is not sorted by enum
		// member, and nothing in the class depends on it being sorted.
		nameToKind.Add(StringTable.GetString2(1267769247), FillOrigin.Kind0);
		nameToKind.Add(StringTable.GetString2(1267764740), FillOrigin.Kind3);
		nameToKind.Add(StringTable.GetString2(1267812453), FillOrigin.Kind6);
		nameToKind.Add(StringTable.GetString2(1267812425), FillOrigin.Kind7);
		nameToKind.Add(StringTable.GetString2(1267812409), FillOrigin.Kind203);
		nameToKind.Add(StringTable.GetString2(1267812389), FillOrigin.Kind55);
		nameToKind.Add(StringTable.GetString2(1267812374), FillOrigin.Kind8);
		nameToKind.Add(StringTable.GetString2(1267812352), FillOrigin.Kind250);
		nameToKind.Add(StringTable.GetString2(1267812849), FillOrigin.Kind9);
		nameToKind.Add(StringTable.GetString2(1267812835), FillOrigin.Kind251);
		nameToKind.Add(StringTable.GetString2(1267812829), FillOrigin.Kind252);
		nameToKind.Add(StringTable.GetString2(1267812813), FillOrigin.Kind204);
		nameToKind.Add(StringTable.GetString2(1267812793), FillOrigin.Kind205);
		nameToKind.Add(StringTable.GetString2(1267812789), FillOrigin.Kind206);
		nameToKind.Add(StringTable.GetString2(1267812769), FillOrigin.Kind207);
		nameToKind.Add(StringTable.GetString2(1267812765), FillOrigin.Kind208);
		nameToKind.Add(StringTable.GetString2(1267812745), FillOrigin.Kind209);
		nameToKind.Add(StringTable.GetString2(1267812740), FillOrigin.Kind210);
		nameToKind.Add(StringTable.GetString2(1267812727), FillOrigin.Kind211);
		nameToKind.Add(StringTable.GetString2(1267812706), FillOrigin.Kind212);
		nameToKind.Add(StringTable.GetString2(1267812701), FillOrigin.Kind213);
		nameToKind.Add(StringTable.GetString2(1267812680), FillOrigin.Kind1);
		nameToKind.Add(StringTable.GetString2(1267812664), FillOrigin.Kind214);
		nameToKind.Add(StringTable.GetString2(1267812655), FillOrigin.Kind215);
		nameToKind.Add(StringTable.GetString2(1267812626), FillOrigin.Kind216);
		nameToKind.Add(StringTable.GetString2(1267812613), FillOrigin.Kind217);
		nameToKind.Add(StringTable.GetString2(1267813097), FillOrigin.Kind218);
		nameToKind.Add(StringTable.GetString2(1267813081), FillOrigin.Kind219);
		nameToKind.Add(StringTable.GetString2(1267813069), FillOrigin.Kind220);
		nameToKind.Add(StringTable.GetString2(1267813041), FillOrigin.Kind20);
		nameToKind.Add(StringTable.GetString2(1267813036), FillOrigin.Kind2);
		nameToKind.Add(StringTable.GetString2(1267813022), FillOrigin.Kind221);
		nameToKind.Add(StringTable.GetString2(1267813007), FillOrigin.Kind14);
		nameToKind.Add(StringTable.GetString2(1267812991), FillOrigin.Kind54);
		nameToKind.Add(StringTable.GetString2(1267812969), FillOrigin.Kind222);
		nameToKind.Add(StringTable.GetString2(1267812954), FillOrigin.Kind223);
		nameToKind.Add(StringTable.GetString2(1267812944), FillOrigin.Kind94);
		nameToKind.Add(StringTable.GetString2(1267812929), FillOrigin.Kind22);
		nameToKind.Add(StringTable.GetString2(1267812925), FillOrigin.Kind56);
		nameToKind.Add(StringTable.GetString2(1267812909), FillOrigin.Kind224);
		nameToKind.Add(StringTable.GetString2(1267812892), FillOrigin.Kind65);
		nameToKind.Add(StringTable.GetString2(1267812876), FillOrigin.Kind67);
		nameToKind.Add(StringTable.GetString2(1267813374), FillOrigin.Kind66);
		nameToKind.Add(StringTable.GetString2(1267813358), FillOrigin.Kind92);
		nameToKind.Add(StringTable.GetString2(1267813334), FillOrigin.Kind93);
		nameToKind.Add(StringTable.GetString2(1267813310), FillOrigin.Kind89);
		nameToKind.Add(StringTable.GetString2(1267813292), FillOrigin.Kind68);
		nameToKind.Add(StringTable.GetString2(1267813271), FillOrigin.Kind69);
		nameToKind.Add(StringTable.GetString2(1267813253), FillOrigin.Kind88);
		nameToKind.Add(StringTable.GetString2(1267813227), FillOrigin.Kind181);
		nameToKind.Add(StringTable.GetString2(1267813212), FillOrigin.Kind75);
		nameToKind.Add(StringTable.GetString2(1267813196), FillOrigin.Kind76);
		nameToKind.Add(StringTable.GetString2(1267813173), FillOrigin.Kind77);
		nameToKind.Add(StringTable.GetString2(1267813149), FillOrigin.Kind78);
		nameToKind.Add(StringTable.GetString2(1267813120), FillOrigin.Kind79);
		nameToKind.Add(StringTable.GetString2(1267807465), FillOrigin.Kind80);
		nameToKind.Add(StringTable.GetString2(1267807445), FillOrigin.Kind81);
		nameToKind.Add(StringTable.GetString2(1267807420), FillOrigin.Kind82);
		nameToKind.Add(StringTable.GetString2(1267807397), FillOrigin.Kind90);
		nameToKind.Add(StringTable.GetString2(1267807381), FillOrigin.Kind100);
		nameToKind.Add(StringTable.GetString2(1267807364), FillOrigin.Kind98);
		nameToKind.Add(StringTable.GetString2(1267807336), FillOrigin.Kind225);
		nameToKind.Add(StringTable.GetString2(1267807312), FillOrigin.Kind226);
		nameToKind.Add(StringTable.GetString2(1267807283), FillOrigin.Kind101);
		nameToKind.Add(StringTable.GetString2(1267807268), FillOrigin.Kind102);
		nameToKind.Add(StringTable.GetString2(1267807246), FillOrigin.Kind103);
		nameToKind.Add(StringTable.GetString2(1267807730), FillOrigin.Kind104);
		nameToKind.Add(StringTable.GetString2(1267807716), FillOrigin.Kind227);
		nameToKind.Add(StringTable.GetString2(1267807690), FillOrigin.Kind15);
		nameToKind.Add(StringTable.GetString2(1267807687), FillOrigin.Kind21);
		nameToKind.Add(StringTable.GetString2(1267807677), FillOrigin.Kind72);
		nameToKind.Add(StringTable.GetString2(1267807649), FillOrigin.Kind73);
		nameToKind.Add(StringTable.GetString2(1267807645), FillOrigin.Kind182);
		nameToKind.Add(StringTable.GetString2(1267807627), FillOrigin.Kind183);
		nameToKind.Add(StringTable.GetString2(1267807616), FillOrigin.Kind95);
		nameToKind.Add(StringTable.GetString2(1267807607), FillOrigin.Kind70);
		nameToKind.Add(StringTable.GetString2(1267807578), FillOrigin.Kind71);
		nameToKind.Add(StringTable.GetString2(1267807565), FillOrigin.Kind64);
		// This id and the ones for Kind228 and Kind18 lie outside the numeric run of their
		// neighbours; StringTable resolves each id on its own, so the ids need not be consecutive.
		nameToKind.Add(StringTable.GetString2(1267764109), FillOrigin.Kind83);
		nameToKind.Add(StringTable.GetString2(1267821324), FillOrigin.Kind228);
		nameToKind.Add(StringTable.GetString2(1267807538), FillOrigin.Kind229);
		nameToKind.Add(StringTable.GetString2(1267807522), FillOrigin.Kind230);
		nameToKind.Add(StringTable.GetString2(1267807517), FillOrigin.Kind231);
		nameToKind.Add(StringTable.GetString2(1267807500), FillOrigin.Kind232);
		nameToKind.Add(StringTable.GetString2(1267763306), FillOrigin.Kind18);
		nameToKind.Add(StringTable.GetString2(1267807992), FillOrigin.Kind84);
		nameToKind.Add(StringTable.GetString2(1267807982), FillOrigin.Kind85);
		nameToKind.Add(StringTable.GetString2(1267807955), FillOrigin.Kind86);
		nameToKind.Add(StringTable.GetString2(1267807939), FillOrigin.Kind87);
		nameToKind.Add(StringTable.GetString2(1267807922), FillOrigin.Kind184);
		nameToKind.Add(StringTable.GetString2(1267807904), FillOrigin.Kind185);
		nameToKind.Add(StringTable.GetString2(1267807888), FillOrigin.Kind31);
		nameToKind.Add(StringTable.GetString2(1267807871), FillOrigin.Kind32);
		nameToKind.Add(StringTable.GetString2(1267807842), FillOrigin.Kind33);
		nameToKind.Add(StringTable.GetString2(1267807829), FillOrigin.Kind34);
		nameToKind.Add(StringTable.GetString2(1267807800), FillOrigin.Kind35);
		nameToKind.Add(StringTable.GetString2(1267807779), FillOrigin.Kind36);
		nameToKind.Add(StringTable.GetString2(1267807764), FillOrigin.Kind37);
		nameToKind.Add(StringTable.GetString2(1267808253), FillOrigin.Kind38);
		nameToKind.Add(StringTable.GetString2(1267808230), FillOrigin.Kind39);
		nameToKind.Add(StringTable.GetString2(1267808207), FillOrigin.Kind40);
		nameToKind.Add(StringTable.GetString2(1267808184), FillOrigin.Kind41);
		nameToKind.Add(StringTable.GetString2(1267808169), FillOrigin.Kind42);
		nameToKind.Add(StringTable.GetString2(1267808154), FillOrigin.Kind43);
		nameToKind.Add(StringTable.GetString2(1267808141), FillOrigin.Kind44);
		nameToKind.Add(StringTable.GetString2(1267808112), FillOrigin.Kind45);
		nameToKind.Add(StringTable.GetString2(1267808091), FillOrigin.Kind46);
		nameToKind.Add(StringTable.GetString2(1267808078), FillOrigin.Kind47);
		nameToKind.Add(StringTable.GetString2(1267808049), FillOrigin.Kind48);
		nameToKind.Add(StringTable.GetString2(1267808036), FillOrigin.Kind49);
		nameToKind.Add(StringTable.GetString2(1267808001), FillOrigin.Kind50);
		nameToKind.Add(StringTable.GetString2(1267806446), FillOrigin.Kind51);
		nameToKind.Add(StringTable.GetString2(1267806411), FillOrigin.Kind60);
		nameToKind.Add(StringTable.GetString2(1267806396), FillOrigin.Kind233);
		nameToKind.Add(StringTable.GetString2(1267806360), FillOrigin.Kind62);
		nameToKind.Add(StringTable.GetString2(1267806342), FillOrigin.Kind105);
		nameToKind.Add(StringTable.GetString2(1267806315), FillOrigin.Kind234);
		// First of two names that map to Kind52; the second is added further down. FindKind
		// returns Kind52 for either name.
		nameToKind.Add(StringTable.GetString2(1267806311), FillOrigin.Kind52);
		nameToKind.Add(StringTable.GetString2(1267806290), FillOrigin.Kind53);
		nameToKind.Add(StringTable.GetString2(1267806284), FillOrigin.Kind106);
		nameToKind.Add(StringTable.GetString2(1267806256), FillOrigin.Kind107);
		// Second name for Kind52. FindName stops at the first pair whose value matches, so it
		// returns only one of the two names for Kind52, whichever its scan reaches first, and
		// never the other.
		nameToKind.Add(StringTable.GetString2(1267806235), FillOrigin.Kind52);
		nameToKind.Add(StringTable.GetString2(1267806221), FillOrigin.Kind96);
		nameToKind.Add(StringTable.GetString2(1267806704), FillOrigin.Kind97);
		nameToKind.Add(StringTable.GetString2(1267768269), FillOrigin.Kind63);
		nameToKind.Add(StringTable.GetString2(1267768250), FillOrigin.Kind187);
		nameToKind.Add(StringTable.GetString2(1267806681), FillOrigin.Kind10);
		nameToKind.Add(StringTable.GetString2(1267806678), FillOrigin.Kind108);
		nameToKind.Add(StringTable.GetString2(1267806655), FillOrigin.Kind109);
		nameToKind.Add(StringTable.GetString2(1267806631), FillOrigin.Kind110);
		nameToKind.Add(StringTable.GetString2(1267806604), FillOrigin.Kind111);
		nameToKind.Add(StringTable.GetString2(1267806563), FillOrigin.Kind112);
		nameToKind.Add(StringTable.GetString2(1267806540), FillOrigin.Kind113);
		nameToKind.Add(StringTable.GetString2(1267806516), FillOrigin.Kind114);
		nameToKind.Add(StringTable.GetString2(1267806487), FillOrigin.Kind115);
		nameToKind.Add(StringTable.GetString2(1267806973), FillOrigin.Kind116);
		nameToKind.Add(StringTable.GetString2(1267806938), FillOrigin.Kind117);
		nameToKind.Add(StringTable.GetString2(1267806919), FillOrigin.Kind118);
		nameToKind.Add(StringTable.GetString2(1267806880), FillOrigin.Kind119);
		nameToKind.Add(StringTable.GetString2(1267806863), FillOrigin.Kind120);
		nameToKind.Add(StringTable.GetString2(1267806836), FillOrigin.Kind121);
		nameToKind.Add(StringTable.GetString2(1267806801), FillOrigin.Kind122);
		nameToKind.Add(StringTable.GetString2(1267806770), FillOrigin.Kind123);
		nameToKind.Add(StringTable.GetString2(1267806752), FillOrigin.Kind124);
		nameToKind.Add(StringTable.GetString2(1267806729), FillOrigin.Kind125);
		nameToKind.Add(StringTable.GetString2(1267807229), FillOrigin.Kind126);
		nameToKind.Add(StringTable.GetString2(1267807206), FillOrigin.Kind127);
		nameToKind.Add(StringTable.GetString2(1267807177), FillOrigin.Kind128);
		nameToKind.Add(StringTable.GetString2(1267807147), FillOrigin.Kind129);
		nameToKind.Add(StringTable.GetString2(1267807126), FillOrigin.Kind130);
		nameToKind.Add(StringTable.GetString2(1267807090), FillOrigin.Kind131);
		nameToKind.Add(StringTable.GetString2(1267807070), FillOrigin.Kind132);
		nameToKind.Add(StringTable.GetString2(1267807034), FillOrigin.Kind133);
		nameToKind.Add(StringTable.GetString2(1267807011), FillOrigin.Kind134);
		nameToKind.Add(StringTable.GetString2(1267806998), FillOrigin.Kind175);
		nameToKind.Add(StringTable.GetString2(1267809526), FillOrigin.Kind176);
		nameToKind.Add(StringTable.GetString2(1267809494), FillOrigin.Kind188);
		nameToKind.Add(StringTable.GetString2(1267809470), FillOrigin.Kind189);
		nameToKind.Add(StringTable.GetString2(1267809447), FillOrigin.Kind190);
		nameToKind.Add(StringTable.GetString2(1267809416), FillOrigin.Kind191);
		nameToKind.Add(StringTable.GetString2(1267809386), FillOrigin.Kind192);
		nameToKind.Add(StringTable.GetString2(1267809364), FillOrigin.Kind193);
		nameToKind.Add(StringTable.GetString2(1267809333), FillOrigin.Kind194);
		nameToKind.Add(StringTable.GetString2(1267809311), FillOrigin.Kind195);
		nameToKind.Add(StringTable.GetString2(1267809787), FillOrigin.Kind196);
		nameToKind.Add(StringTable.GetString2(1267809762), FillOrigin.Kind197);
		nameToKind.Add(StringTable.GetString2(1267809743), FillOrigin.Kind198);
		nameToKind.Add(StringTable.GetString2(1267809719), FillOrigin.Kind199);
		nameToKind.Add(StringTable.GetString2(1267809695), FillOrigin.Kind235);
		nameToKind.Add(StringTable.GetString2(1267809675), FillOrigin.Kind236);
		nameToKind.Add(StringTable.GetString2(1267809671), FillOrigin.Kind237);
		nameToKind.Add(StringTable.GetString2(1267809650), FillOrigin.Kind238);
		nameToKind.Add(StringTable.GetString2(1267809635), FillOrigin.Kind239);
		nameToKind.Add(StringTable.GetString2(1267809619), FillOrigin.Kind240);
		nameToKind.Add(StringTable.GetString2(1267809600), FillOrigin.Kind241);
		nameToKind.Add(StringTable.GetString2(1267809591), FillOrigin.Kind242);
		nameToKind.Add(StringTable.GetString2(1267809575), FillOrigin.Kind243);
		nameToKind.Add(StringTable.GetString2(1267809556), FillOrigin.Kind244);
		nameToKind.Add(StringTable.GetString2(1267810043), FillOrigin.Kind245);
		nameToKind.Add(StringTable.GetString2(1267810026), FillOrigin.Kind246);
		nameToKind.Add(StringTable.GetString2(1267810009), FillOrigin.Kind247);
		nameToKind.Add(StringTable.GetString2(1267810004), FillOrigin.Kind248);
		// Last pair added. After this point the dictionary holds every name the class can resolve,
		// and any name not listed above makes FindKind return null.
		nameToKind.Add(StringTable.GetString2(1267809988), FillOrigin.Kind249);
	}

	/// <param name="name"></param>
	/// <returns>The kind, null if not found.</returns>
	public static FillOrigin? FindKind(string name)
	{
		// TryGetValue does one hashed lookup and sets kind to the enum's default on a miss. That
		// default is never returned, because the found flag decides the result. A null name makes
		// TryGetValue throw ArgumentNullException instead of reporting a miss.
		FillOrigin kind;
		bool found = nameToKind.TryGetValue(name, out kind);
		FillOrigin? result;
		// Wrapping the result in a nullable lets callers tell a real match from a miss, because a
		// plain enum result would need some value to stand for a miss. For example, a stored name
		// yields its kind, and an unknown name yields a FillOrigin? with no value.
		if (found)
		{
			result = new FillOrigin?(kind);
		}
		else
		{
			result = null;
		}
		// The result is either a wrapped kind taken from the table or null, never a default-valued
		// kind.
		return result;
	}

	/// <param name="kind"></param>
	/// <returns>The name, null if not found.</returns>
	public static String FindName(FillOrigin kind)
	{
		// Does a linear scan over all pairs, comparing each stored value with kind, so its cost
		// grows with the table size, unlike FindKind. When nothing matches, FirstOrDefault returns
		// the default KeyValuePair, whose Key is null, so an unmapped kind yields null and no
		// exception. The lambda captures kind, so each call allocates a closure.
		KeyValuePair<string, FillOrigin> match = Enumerable.FirstOrDefault<KeyValuePair<string, FillOrigin>>(nameToKind, pair => pair.Value == kind);
		// The caller must handle null here; passing that null on to FindKind would throw, because
		// the dictionary rejects a null key.
		return match.Key;
	}
}
