using System;
using System.Collections;
using System.Text;

/// <summary>
/// HTML/XML character reference/entity encoder and decoder.
/// </summary>
internal sealed partial class HtmlEntities
{
    /// <summary>
    /// Where Decode is: in plain text, or inside a reference after '&amp;'.
    /// </summary>
    private enum ParseState
    {
        /// <summary>
        /// Characters are copied straight to the output. A '&amp;' is not copied; it switches the
        /// state to EntityStart.
        /// </summary>
        Text,
        /// <summary>
        /// Characters after a '&amp;' are collected in the entity buffer until ';' resolves them,
        /// another '&amp;' restarts the reference, or the buffer grows past MaxEntitySize.
        /// </summary>
        EntityStart,
    }

    /// <summary>
    /// A buffered reference body, counting a leading '#', may hold up to 9 characters. The 10th
    /// character makes Decode give up on it and write the buffer back as text, so no name in
    /// nameToCode longer than 9 characters can ever be decoded.
    /// </summary>
    private const int MaxEntitySize = 9; // longest entity length

    /// <summary>
    /// Keys are boxed int codes and values are name strings. EncodeWithOptions looks up with an
    /// int, and it must stay an int: a boxed char key would not equal a boxed int, so the lookup
    /// would miss.
    /// </summary>
    private static Hashtable codeToName;
    /// <summary>
    /// Keys are name strings and values are boxed ints that Decode unboxes with (int). Lookups use
    /// the default string equality, so they are case-sensitive and must match a stored name
    /// exactly.
    /// </summary>
    private static Hashtable nameToCode;

    /// <summary>
    /// Runs once, before any static member is first used. Every Add call throws on a key already
    /// present, so a name or code repeated anywhere in this list would make the constructor fail
    /// and leave the whole type unusable. Each pair of lines registers the same name and code in
    /// both directions, so the two tables stay exact inverses.
    /// </summary>
    static HtmlEntities()
    {
        codeToName = new Hashtable();
        nameToCode = new Hashtable();

        // ISO Latin 1

        nameToCode.Add(StringTable.GetString2(1267857112), 160);
        // Each mapping is written twice, name to code and code to name, using the same StringTable
        // key. When you add or remove an entry, change both lines together, or Decode and
        // EncodeWithOptions will disagree.
        codeToName.Add(160, StringTable.GetString2(1267857112));
        nameToCode.Add(StringTable.GetString2(1267857109), 161);
        codeToName.Add(161, StringTable.GetString2(1267857109));
        nameToCode.Add(StringTable.GetString2(1267857089), 162);
        codeToName.Add(162, StringTable.GetString2(1267857089));
        nameToCode.Add(StringTable.GetString2(1267857086), 163);
        codeToName.Add(163, StringTable.GetString2(1267857086));
        nameToCode.Add(StringTable.GetString2(1267857066), 164);
        codeToName.Add(164, StringTable.GetString2(1267857066));
        nameToCode.Add(StringTable.GetString2(1267857061), 165);
        codeToName.Add(165, StringTable.GetString2(1267857061));
        nameToCode.Add(StringTable.GetString2(1267857043), 166);
        codeToName.Add(166, StringTable.GetString2(1267857043));
        nameToCode.Add(StringTable.GetString2(1267857038), 167);
        codeToName.Add(167, StringTable.GetString2(1267857038));
        nameToCode.Add(StringTable.GetString2(1267857019), 168);
        codeToName.Add(168, StringTable.GetString2(1267857019));
        nameToCode.Add(StringTable.GetString2(1267857009), 169);
        codeToName.Add(169, StringTable.GetString2(1267857009));
        nameToCode.Add(StringTable.GetString2(1267857006), 170);
        codeToName.Add(170, StringTable.GetString2(1267857006));
        nameToCode.Add(StringTable.GetString2(1267856987), 171);
        codeToName.Add(171, StringTable.GetString2(1267856987));
        nameToCode.Add(StringTable.GetString2(1267856983), 172);
        codeToName.Add(172, StringTable.GetString2(1267856983));
        nameToCode.Add(StringTable.GetString2(1267856973), 173);
        codeToName.Add(173, StringTable.GetString2(1267856973));
        nameToCode.Add(StringTable.GetString2(1267856955), 174);
        codeToName.Add(174, StringTable.GetString2(1267856955));
        nameToCode.Add(StringTable.GetString2(1267857913), 175);
        codeToName.Add(175, StringTable.GetString2(1267857913));
        nameToCode.Add(StringTable.GetString2(1267856941), 176);
        codeToName.Add(176, StringTable.GetString2(1267856941));
        nameToCode.Add(StringTable.GetString2(1267857910), 177);
        codeToName.Add(177, StringTable.GetString2(1267857910));
        nameToCode.Add(StringTable.GetString2(1267856919), 178);
        codeToName.Add(178, StringTable.GetString2(1267856919));
        nameToCode.Add(StringTable.GetString2(1267856908), 179);
        codeToName.Add(179, StringTable.GetString2(1267856908));
        nameToCode.Add(StringTable.GetString2(1267857401), 180);
        codeToName.Add(180, StringTable.GetString2(1267857401));
        nameToCode.Add(StringTable.GetString2(1267857397), 181);
        codeToName.Add(181, StringTable.GetString2(1267857397));
        nameToCode.Add(StringTable.GetString2(1267821266), 182);
        codeToName.Add(182, StringTable.GetString2(1267821266));
        nameToCode.Add(StringTable.GetString2(1267857377), 183);
        codeToName.Add(183, StringTable.GetString2(1267857377));
        nameToCode.Add(StringTable.GetString2(1267857372), 184);
        codeToName.Add(184, StringTable.GetString2(1267857372));
        nameToCode.Add(StringTable.GetString2(1267857352), 185);
        codeToName.Add(185, StringTable.GetString2(1267857352));
        nameToCode.Add(StringTable.GetString2(1267857349), 186);
        codeToName.Add(186, StringTable.GetString2(1267857349));
        nameToCode.Add(StringTable.GetString2(1267857330), 187);
        codeToName.Add(187, StringTable.GetString2(1267857330));
        nameToCode.Add(StringTable.GetString2(1267857889), 188);
        codeToName.Add(188, StringTable.GetString2(1267857889));
        nameToCode.Add(StringTable.GetString2(1267857884), 189);
        codeToName.Add(189, StringTable.GetString2(1267857884));
        nameToCode.Add(StringTable.GetString2(1267857871), 190);
        codeToName.Add(190, StringTable.GetString2(1267857871));
        nameToCode.Add(StringTable.GetString2(1267857287), 191);
        codeToName.Add(191, StringTable.GetString2(1267857287));
        nameToCode.Add(StringTable.GetString2(1267857266), 192);
        codeToName.Add(192, StringTable.GetString2(1267857266));
        nameToCode.Add(StringTable.GetString2(1267857261), 193);
        codeToName.Add(193, StringTable.GetString2(1267857261));
        nameToCode.Add(StringTable.GetString2(1267857240), 194);
        codeToName.Add(194, StringTable.GetString2(1267857240));
        nameToCode.Add(StringTable.GetString2(1267857236), 195);
        codeToName.Add(195, StringTable.GetString2(1267857236));
        nameToCode.Add(StringTable.GetString2(1267857223), 196);
        codeToName.Add(196, StringTable.GetString2(1267857223));
        nameToCode.Add(StringTable.GetString2(1267857212), 197);
        codeToName.Add(197, StringTable.GetString2(1267857212));
        nameToCode.Add(StringTable.GetString2(1267857192), 198);
        codeToName.Add(198, StringTable.GetString2(1267857192));
        nameToCode.Add(StringTable.GetString2(1267857188), 199);
        codeToName.Add(199, StringTable.GetString2(1267857188));
        nameToCode.Add(StringTable.GetString2(1267857175), 200);
        codeToName.Add(200, StringTable.GetString2(1267857175));
        nameToCode.Add(StringTable.GetString2(1267857154), 201);
        codeToName.Add(201, StringTable.GetString2(1267857154));
        nameToCode.Add(StringTable.GetString2(1267855613), 202);
        codeToName.Add(202, StringTable.GetString2(1267855613));
        nameToCode.Add(StringTable.GetString2(1267855593), 203);
        codeToName.Add(203, StringTable.GetString2(1267855593));
        nameToCode.Add(StringTable.GetString2(1267855590), 204);
        codeToName.Add(204, StringTable.GetString2(1267855590));
        nameToCode.Add(StringTable.GetString2(1267855569), 205);
        codeToName.Add(205, StringTable.GetString2(1267855569));
        nameToCode.Add(StringTable.GetString2(1267855564), 206);
        codeToName.Add(206, StringTable.GetString2(1267855564));
        nameToCode.Add(StringTable.GetString2(1267855544), 207);
        codeToName.Add(207, StringTable.GetString2(1267855544));
        nameToCode.Add(StringTable.GetString2(1267855541), 208);
        codeToName.Add(208, StringTable.GetString2(1267855541));
        nameToCode.Add(StringTable.GetString2(1267855523), 209);
        codeToName.Add(209, StringTable.GetString2(1267855523));
        nameToCode.Add(StringTable.GetString2(1267855518), 210);
        codeToName.Add(210, StringTable.GetString2(1267855518));
        nameToCode.Add(StringTable.GetString2(1267855497), 211);
        codeToName.Add(211, StringTable.GetString2(1267855497));
        nameToCode.Add(StringTable.GetString2(1267855492), 212);
        codeToName.Add(212, StringTable.GetString2(1267855492));
        nameToCode.Add(StringTable.GetString2(1267855472), 213);
        codeToName.Add(213, StringTable.GetString2(1267855472));
        nameToCode.Add(StringTable.GetString2(1267855459), 214);
        codeToName.Add(214, StringTable.GetString2(1267855459));
        nameToCode.Add(StringTable.GetString2(1267855448), 215);
        codeToName.Add(215, StringTable.GetString2(1267855448));
        nameToCode.Add(StringTable.GetString2(1267855444), 216);
        codeToName.Add(216, StringTable.GetString2(1267855444));
        nameToCode.Add(StringTable.GetString2(1267855431), 217);
        codeToName.Add(217, StringTable.GetString2(1267855431));
        nameToCode.Add(StringTable.GetString2(1267855410), 218);
        codeToName.Add(218, StringTable.GetString2(1267855410));
        nameToCode.Add(StringTable.GetString2(1267855405), 219);
        codeToName.Add(219, StringTable.GetString2(1267855405));
        nameToCode.Add(StringTable.GetString2(1267855385), 220);
        codeToName.Add(220, StringTable.GetString2(1267855385));
        nameToCode.Add(StringTable.GetString2(1267855382), 221);
        codeToName.Add(221, StringTable.GetString2(1267855382));
        nameToCode.Add(StringTable.GetString2(1267855361), 222);
        codeToName.Add(222, StringTable.GetString2(1267855361));
        nameToCode.Add(StringTable.GetString2(1267855869), 223);
        codeToName.Add(223, StringTable.GetString2(1267855869));
        nameToCode.Add(StringTable.GetString2(1267855849), 224);
        codeToName.Add(224, StringTable.GetString2(1267855849));
        nameToCode.Add(StringTable.GetString2(1267855844), 225);
        codeToName.Add(225, StringTable.GetString2(1267855844));
        nameToCode.Add(StringTable.GetString2(1267855831), 226);
        codeToName.Add(226, StringTable.GetString2(1267855831));
        nameToCode.Add(StringTable.GetString2(1267855811), 227);
        codeToName.Add(227, StringTable.GetString2(1267855811));
        nameToCode.Add(StringTable.GetString2(1267855806), 228);
        codeToName.Add(228, StringTable.GetString2(1267855806));
        nameToCode.Add(StringTable.GetString2(1267855787), 229);
        codeToName.Add(229, StringTable.GetString2(1267855787));
        nameToCode.Add(StringTable.GetString2(1267855783), 230);
        codeToName.Add(230, StringTable.GetString2(1267855783));
        nameToCode.Add(StringTable.GetString2(1267855763), 231);
        codeToName.Add(231, StringTable.GetString2(1267855763));
        nameToCode.Add(StringTable.GetString2(1267855758), 232);
        codeToName.Add(232, StringTable.GetString2(1267855758));
        nameToCode.Add(StringTable.GetString2(1267855737), 233);
        codeToName.Add(233, StringTable.GetString2(1267855737));
        nameToCode.Add(StringTable.GetString2(1267855732), 234);
        codeToName.Add(234, StringTable.GetString2(1267855732));
        nameToCode.Add(StringTable.GetString2(1267855712), 235);
        codeToName.Add(235, StringTable.GetString2(1267855712));
        nameToCode.Add(StringTable.GetString2(1267855709), 236);
        codeToName.Add(236, StringTable.GetString2(1267855709));
        nameToCode.Add(StringTable.GetString2(1267855688), 237);
        codeToName.Add(237, StringTable.GetString2(1267855688));
        nameToCode.Add(StringTable.GetString2(1267855675), 238);
        codeToName.Add(238, StringTable.GetString2(1267855675));
        nameToCode.Add(StringTable.GetString2(1267855671), 239);
        codeToName.Add(239, StringTable.GetString2(1267855671));
        nameToCode.Add(StringTable.GetString2(1267855660), 240);
        codeToName.Add(240, StringTable.GetString2(1267855660));
        nameToCode.Add(StringTable.GetString2(1267855642), 241);
        codeToName.Add(241, StringTable.GetString2(1267855642));
        nameToCode.Add(StringTable.GetString2(1267855637), 242);
        codeToName.Add(242, StringTable.GetString2(1267855637));
        nameToCode.Add(StringTable.GetString2(1267855616), 243);
        codeToName.Add(243, StringTable.GetString2(1267855616));
        nameToCode.Add(StringTable.GetString2(1267856115), 244);
        codeToName.Add(244, StringTable.GetString2(1267856115));
        nameToCode.Add(StringTable.GetString2(1267856111), 245);
        codeToName.Add(245, StringTable.GetString2(1267856111));
        nameToCode.Add(StringTable.GetString2(1267856090), 246);
        codeToName.Add(246, StringTable.GetString2(1267856090));
        nameToCode.Add(StringTable.GetString2(1267856087), 247);
        codeToName.Add(247, StringTable.GetString2(1267856087));
        nameToCode.Add(StringTable.GetString2(1267856066), 248);
        codeToName.Add(248, StringTable.GetString2(1267856066));
        nameToCode.Add(StringTable.GetString2(1267856061), 249);
        codeToName.Add(249, StringTable.GetString2(1267856061));
        nameToCode.Add(StringTable.GetString2(1267856040), 250);
        codeToName.Add(250, StringTable.GetString2(1267856040));
        nameToCode.Add(StringTable.GetString2(1267856027), 251);
        codeToName.Add(251, StringTable.GetString2(1267856027));
        nameToCode.Add(StringTable.GetString2(1267856023), 252);
        codeToName.Add(252, StringTable.GetString2(1267856023));
        nameToCode.Add(StringTable.GetString2(1267856012), 253);
        codeToName.Add(253, StringTable.GetString2(1267856012));
        nameToCode.Add(StringTable.GetString2(1267855999), 254);
        codeToName.Add(254, StringTable.GetString2(1267855999));
        nameToCode.Add(StringTable.GetString2(1267855979), 255);
        codeToName.Add(255, StringTable.GetString2(1267855979));

        // Latin Extended-B

        nameToCode.Add(StringTable.GetString2(1267832057), 402);
        codeToName.Add(402, StringTable.GetString2(1267832057));

        // Greek

        nameToCode.Add(StringTable.GetString2(1267855965), 913);
        codeToName.Add(913, StringTable.GetString2(1267855965));
        nameToCode.Add(StringTable.GetString2(1267855945), 914);
        codeToName.Add(914, StringTable.GetString2(1267855945));
        nameToCode.Add(StringTable.GetString2(1267855942), 915);
        codeToName.Add(915, StringTable.GetString2(1267855942));
        nameToCode.Add(StringTable.GetString2(1267855922), 916);
        codeToName.Add(916, StringTable.GetString2(1267855922));
        nameToCode.Add(StringTable.GetString2(1267855918), 917);
        codeToName.Add(917, StringTable.GetString2(1267855918));
        nameToCode.Add(StringTable.GetString2(1267855896), 918);
        codeToName.Add(918, StringTable.GetString2(1267855896));
        nameToCode.Add(StringTable.GetString2(1267855893), 919);
        codeToName.Add(919, StringTable.GetString2(1267855893));
        nameToCode.Add(StringTable.GetString2(1267855875), 920);
        codeToName.Add(920, StringTable.GetString2(1267855875));
        nameToCode.Add(StringTable.GetString2(1267856383), 921);
        codeToName.Add(921, StringTable.GetString2(1267856383));
        nameToCode.Add(StringTable.GetString2(1267856372), 922);
        codeToName.Add(922, StringTable.GetString2(1267856372));
        nameToCode.Add(StringTable.GetString2(1267856352), 923);
        codeToName.Add(923, StringTable.GetString2(1267856352));
        nameToCode.Add(StringTable.GetString2(1267856339), 924);
        codeToName.Add(924, StringTable.GetString2(1267856339));
        nameToCode.Add(StringTable.GetString2(1267856330), 925);
        codeToName.Add(925, StringTable.GetString2(1267856330));
        nameToCode.Add(StringTable.GetString2(1267856321), 926);
        codeToName.Add(926, StringTable.GetString2(1267856321));
        nameToCode.Add(StringTable.GetString2(1267856312), 927);
        codeToName.Add(927, StringTable.GetString2(1267856312));
        nameToCode.Add(StringTable.GetString2(1267856298), 928);
        codeToName.Add(928, StringTable.GetString2(1267856298));
        nameToCode.Add(StringTable.GetString2(1267856289), 929);
        codeToName.Add(929, StringTable.GetString2(1267856289));
        // there is no U+03A2 character
        nameToCode.Add(StringTable.GetString2(1267856287), 931);
        codeToName.Add(931, StringTable.GetString2(1267856287));
        nameToCode.Add(StringTable.GetString2(1267856267), 932);
        codeToName.Add(932, StringTable.GetString2(1267856267));
        nameToCode.Add(StringTable.GetString2(1267856257), 933);
        codeToName.Add(933, StringTable.GetString2(1267856257));
        nameToCode.Add(StringTable.GetString2(1267856243), 934);
        codeToName.Add(934, StringTable.GetString2(1267856243));
        nameToCode.Add(StringTable.GetString2(1267856233), 935);
        codeToName.Add(935, StringTable.GetString2(1267856233));
        nameToCode.Add(StringTable.GetString2(1267856231), 936);
        codeToName.Add(936, StringTable.GetString2(1267856231));
        nameToCode.Add(StringTable.GetString2(1267856221), 937);
        codeToName.Add(937, StringTable.GetString2(1267856221));
        nameToCode.Add(StringTable.GetString2(1267822693), 945);
        codeToName.Add(945, StringTable.GetString2(1267822693));
        nameToCode.Add(StringTable.GetString2(1267856201), 946);
        codeToName.Add(946, StringTable.GetString2(1267856201));
        nameToCode.Add(StringTable.GetString2(1267856198), 947);
        codeToName.Add(947, StringTable.GetString2(1267856198));
        nameToCode.Add(StringTable.GetString2(1267856178), 948);
        codeToName.Add(948, StringTable.GetString2(1267856178));
        nameToCode.Add(StringTable.GetString2(1267856174), 949);
        codeToName.Add(949, StringTable.GetString2(1267856174));
        nameToCode.Add(StringTable.GetString2(1267856152), 950);
        codeToName.Add(950, StringTable.GetString2(1267856152));
        nameToCode.Add(StringTable.GetString2(1267856149), 951);
        codeToName.Add(951, StringTable.GetString2(1267856149));
        nameToCode.Add(StringTable.GetString2(1267856131), 952);
        codeToName.Add(952, StringTable.GetString2(1267856131));
        nameToCode.Add(StringTable.GetString2(1267858687), 953);
        codeToName.Add(953, StringTable.GetString2(1267858687));
        nameToCode.Add(StringTable.GetString2(1267858676), 954);
        codeToName.Add(954, StringTable.GetString2(1267858676));
        nameToCode.Add(StringTable.GetString2(1267858656), 955);
        codeToName.Add(955, StringTable.GetString2(1267858656));
        nameToCode.Add(StringTable.GetString2(1267858643), 956);
        codeToName.Add(956, StringTable.GetString2(1267858643));
        nameToCode.Add(StringTable.GetString2(1267858634), 957);
        codeToName.Add(957, StringTable.GetString2(1267858634));
        nameToCode.Add(StringTable.GetString2(1267858625), 958);
        codeToName.Add(958, StringTable.GetString2(1267858625));
        nameToCode.Add(StringTable.GetString2(1267858616), 959);
        codeToName.Add(959, StringTable.GetString2(1267858616));
        nameToCode.Add(StringTable.GetString2(1267767955), 960);
        codeToName.Add(960, StringTable.GetString2(1267767955));
        nameToCode.Add(StringTable.GetString2(1267858602), 961);
        codeToName.Add(961, StringTable.GetString2(1267858602));
        nameToCode.Add(StringTable.GetString2(1267858592), 962);
        codeToName.Add(962, StringTable.GetString2(1267858592));
        nameToCode.Add(StringTable.GetString2(1267858579), 963);
        codeToName.Add(963, StringTable.GetString2(1267858579));
        nameToCode.Add(StringTable.GetString2(1267858575), 964);
        codeToName.Add(964, StringTable.GetString2(1267858575));
        nameToCode.Add(StringTable.GetString2(1267858565), 965);
        codeToName.Add(965, StringTable.GetString2(1267858565));
        nameToCode.Add(StringTable.GetString2(1267858551), 966);
        codeToName.Add(966, StringTable.GetString2(1267858551));
        nameToCode.Add(StringTable.GetString2(1267858541), 967);
        codeToName.Add(967, StringTable.GetString2(1267858541));
        nameToCode.Add(StringTable.GetString2(1267858523), 968);
        codeToName.Add(968, StringTable.GetString2(1267858523));
        nameToCode.Add(StringTable.GetString2(1267858513), 969);
        codeToName.Add(969, StringTable.GetString2(1267858513));
        nameToCode.Add(StringTable.GetString2(1267858509), 977);
        codeToName.Add(977, StringTable.GetString2(1267858509));
        nameToCode.Add(StringTable.GetString2(1267858494), 978);
        codeToName.Add(978, StringTable.GetString2(1267858494));
        nameToCode.Add(StringTable.GetString2(1267858474), 982);
        codeToName.Add(982, StringTable.GetString2(1267858474));

        // General Punctuation

        nameToCode.Add(StringTable.GetString2(1267858464), 8226);
        codeToName.Add(8226, StringTable.GetString2(1267858464));
        nameToCode.Add(StringTable.GetString2(1267858461), 8230);
        codeToName.Add(8230, StringTable.GetString2(1267858461));
        nameToCode.Add(StringTable.GetString2(1267858440), 8242);
        codeToName.Add(8242, StringTable.GetString2(1267858440));
        nameToCode.Add(StringTable.GetString2(1267858436), 8243);
        codeToName.Add(8243, StringTable.GetString2(1267858436));
        nameToCode.Add(StringTable.GetString2(1267858928), 8254);
        codeToName.Add(8254, StringTable.GetString2(1267858928));
        nameToCode.Add(StringTable.GetString2(1267858924), 8260);
        codeToName.Add(8260, StringTable.GetString2(1267858924));

        // Letterlike Symbols

        nameToCode.Add(StringTable.GetString2(1267858904), 8472);
        codeToName.Add(8472, StringTable.GetString2(1267858904));
        nameToCode.Add(StringTable.GetString2(1267942518), 8465);
        codeToName.Add(8465, StringTable.GetString2(1267942518));
        nameToCode.Add(StringTable.GetString2(1267858891), 8476);
        codeToName.Add(8476, StringTable.GetString2(1267858891));
        nameToCode.Add(StringTable.GetString2(1267858880), 8482);
        codeToName.Add(8482, StringTable.GetString2(1267858880));
        nameToCode.Add(StringTable.GetString2(1267858876), 8501);
        codeToName.Add(8501, StringTable.GetString2(1267858876));

        // Arrows

        nameToCode.Add(StringTable.GetString2(1267858862), 8592);
        codeToName.Add(8592, StringTable.GetString2(1267858862));
        nameToCode.Add(StringTable.GetString2(1267858843), 8593);
        codeToName.Add(8593, StringTable.GetString2(1267858843));
        nameToCode.Add(StringTable.GetString2(1267858832), 8594);
        codeToName.Add(8594, StringTable.GetString2(1267858832));
        nameToCode.Add(StringTable.GetString2(1267858829), 8595);
        codeToName.Add(8595, StringTable.GetString2(1267858829));
        nameToCode.Add(StringTable.GetString2(1267858810), 8596);
        codeToName.Add(8596, StringTable.GetString2(1267858810));
        nameToCode.Add(StringTable.GetString2(1267858807), 8629);
        codeToName.Add(8629, StringTable.GetString2(1267858807));
        nameToCode.Add(StringTable.GetString2(1267858787), 8656);
        codeToName.Add(8656, StringTable.GetString2(1267858787));
        nameToCode.Add(StringTable.GetString2(1267858776), 8657);
        codeToName.Add(8657, StringTable.GetString2(1267858776));
        nameToCode.Add(StringTable.GetString2(1267858773), 8658);
        codeToName.Add(8658, StringTable.GetString2(1267858773));
        nameToCode.Add(StringTable.GetString2(1267858754), 8659);
        codeToName.Add(8659, StringTable.GetString2(1267858754));
        nameToCode.Add(StringTable.GetString2(1267858751), 8660);
        codeToName.Add(8660, StringTable.GetString2(1267858751));

        // Mathematical Operators

        nameToCode.Add(StringTable.GetString2(1267858740), 8704);
        codeToName.Add(8704, StringTable.GetString2(1267858740));
        nameToCode.Add(StringTable.GetString2(1267858727), 8706);
        codeToName.Add(8706, StringTable.GetString2(1267858727));
        nameToCode.Add(StringTable.GetString2(1267858716), 8707);
        codeToName.Add(8707, StringTable.GetString2(1267858716));
        nameToCode.Add(StringTable.GetString2(1267858696), 8709);
        codeToName.Add(8709, StringTable.GetString2(1267858696));
        nameToCode.Add(StringTable.GetString2(1267858692), 8711);
        codeToName.Add(8711, StringTable.GetString2(1267858692));
        nameToCode.Add(StringTable.GetString2(1267859184), 8712);
        codeToName.Add(8712, StringTable.GetString2(1267859184));
        nameToCode.Add(StringTable.GetString2(1267859181), 8713);
        codeToName.Add(8713, StringTable.GetString2(1267859181));
        nameToCode.Add(StringTable.GetString2(1267859161), 8715);
        codeToName.Add(8715, StringTable.GetString2(1267859161));
        nameToCode.Add(StringTable.GetString2(1267821507), 8719);
        codeToName.Add(8719, StringTable.GetString2(1267821507));
        nameToCode.Add(StringTable.GetString2(1267821525), 8721);
        codeToName.Add(8721, StringTable.GetString2(1267821525));
        nameToCode.Add(StringTable.GetString2(1267859152), 8722);
        codeToName.Add(8722, StringTable.GetString2(1267859152));
        nameToCode.Add(StringTable.GetString2(1267859148), 8727);
        codeToName.Add(8727, StringTable.GetString2(1267859148));
        nameToCode.Add(StringTable.GetString2(1267859135), 8730);
        codeToName.Add(8730, StringTable.GetString2(1267859135));
        nameToCode.Add(StringTable.GetString2(1267859115), 8733);
        codeToName.Add(8733, StringTable.GetString2(1267859115));
        nameToCode.Add(StringTable.GetString2(1267859104), 8734);
        codeToName.Add(8734, StringTable.GetString2(1267859104));
        nameToCode.Add(StringTable.GetString2(1267859100), 8736);
        codeToName.Add(8736, StringTable.GetString2(1267859100));
        nameToCode.Add(StringTable.GetString2(1267859082), 8743);
        codeToName.Add(8743, StringTable.GetString2(1267859082));
        nameToCode.Add(StringTable.GetString2(1267943884), 8744);
        codeToName.Add(8744, StringTable.GetString2(1267943884));
        nameToCode.Add(StringTable.GetString2(1267764153), 8745);
        codeToName.Add(8745, StringTable.GetString2(1267764153));
        nameToCode.Add(StringTable.GetString2(1267859072), 8746);
        codeToName.Add(8746, StringTable.GetString2(1267859072));
        nameToCode.Add(StringTable.GetString2(1267859070), 8747);
        codeToName.Add(8747, StringTable.GetString2(1267859070));
        nameToCode.Add(StringTable.GetString2(1267859060), 8756);
        codeToName.Add(8756, StringTable.GetString2(1267859060));
        nameToCode.Add(StringTable.GetString2(1267859047), 8764);
        codeToName.Add(8764, StringTable.GetString2(1267859047));
        nameToCode.Add(StringTable.GetString2(1267859037), 8773);
        codeToName.Add(8773, StringTable.GetString2(1267859037));
        nameToCode.Add(StringTable.GetString2(1267859018), 8776);
        codeToName.Add(8776, StringTable.GetString2(1267859018));
        nameToCode.Add(StringTable.GetString2(1267859014), 8800);
        codeToName.Add(8800, StringTable.GetString2(1267859014));
        nameToCode.Add(StringTable.GetString2(1267859005), 8801);
        codeToName.Add(8801, StringTable.GetString2(1267859005));
        nameToCode.Add(StringTable.GetString2(1267858985), 8804);
        codeToName.Add(8804, StringTable.GetString2(1267858985));
        nameToCode.Add(StringTable.GetString2(1267858976), 8805);
        codeToName.Add(8805, StringTable.GetString2(1267858976));
        nameToCode.Add(StringTable.GetString2(1267858975), 8834);
        codeToName.Add(8834, StringTable.GetString2(1267858975));
        nameToCode.Add(StringTable.GetString2(1267858965), 8835);
        codeToName.Add(8835, StringTable.GetString2(1267858965));
        nameToCode.Add(StringTable.GetString2(1267858947), 8836);
        codeToName.Add(8836, StringTable.GetString2(1267858947));
        nameToCode.Add(StringTable.GetString2(1267859448), 8838);
        codeToName.Add(8838, StringTable.GetString2(1267859448));
        nameToCode.Add(StringTable.GetString2(1267859445), 8839);
        codeToName.Add(8839, StringTable.GetString2(1267859445));
        nameToCode.Add(StringTable.GetString2(1267859426), 8853);
        codeToName.Add(8853, StringTable.GetString2(1267859426));
        nameToCode.Add(StringTable.GetString2(1267859422), 8855);
        codeToName.Add(8855, StringTable.GetString2(1267859422));
        nameToCode.Add(StringTable.GetString2(1267859401), 8869);
        codeToName.Add(8869, StringTable.GetString2(1267859401));
        nameToCode.Add(StringTable.GetString2(1267859398), 8901);
        codeToName.Add(8901, StringTable.GetString2(1267859398));
        nameToCode.Add(StringTable.GetString2(1267859379), 8968);
        codeToName.Add(8968, StringTable.GetString2(1267859379));
        nameToCode.Add(StringTable.GetString2(1267859375), 8969);
        codeToName.Add(8969, StringTable.GetString2(1267859375));
        nameToCode.Add(StringTable.GetString2(1267859355), 8970);
        codeToName.Add(8970, StringTable.GetString2(1267859355));
        nameToCode.Add(StringTable.GetString2(1267859350), 8971);
        codeToName.Add(8971, StringTable.GetString2(1267859350));

        // Miscellaneous Technical

        nameToCode.Add(StringTable.GetString2(1267826036), 9001);
        codeToName.Add(9001, StringTable.GetString2(1267826036));
        nameToCode.Add(StringTable.GetString2(1267859329), 9002);
        codeToName.Add(9002, StringTable.GetString2(1267859329));

        // Geometric Shapes

        nameToCode.Add(StringTable.GetString2(1267859326), 9674);
        codeToName.Add(9674, StringTable.GetString2(1267859326));

        // Miscellaneous Symbols

        nameToCode.Add(StringTable.GetString2(1267859316), 9824);
        codeToName.Add(9824, StringTable.GetString2(1267859316));
        nameToCode.Add(StringTable.GetString2(1267859303), 9827);
        codeToName.Add(9827, StringTable.GetString2(1267859303));
        nameToCode.Add(StringTable.GetString2(1267859283), 9829);
        codeToName.Add(9829, StringTable.GetString2(1267859283));
        nameToCode.Add(StringTable.GetString2(1267859278), 9830);
        codeToName.Add(9830, StringTable.GetString2(1267859278));

        // C0 Controls and Basic Latin

        nameToCode.Add(StringTable.GetString2(1267856647), 34);
        // Codes 34, 38, 60 and 62 are the only entries at or below 127. They are exactly the codes
        // that EncodeWithOptions checks when encodeAllowedChars is true, so these four entries
        // give that path its named form.
        codeToName.Add(34, StringTable.GetString2(1267856647));

        nameToCode.Add(StringTable.GetString2(1267857148), 38);
        codeToName.Add(38, StringTable.GetString2(1267857148));

        nameToCode.Add(StringTable.GetString2(1267857130), 60);
        codeToName.Add(60, StringTable.GetString2(1267857130));

        nameToCode.Add(StringTable.GetString2(1267857121), 62);
        codeToName.Add(62, StringTable.GetString2(1267857121));

        // Latin Extended-A

        nameToCode.Add(StringTable.GetString2(1267859258), 338);
        codeToName.Add(338, StringTable.GetString2(1267859258));
        nameToCode.Add(StringTable.GetString2(1267859254), 339);
        codeToName.Add(339, StringTable.GetString2(1267859254));
        nameToCode.Add(StringTable.GetString2(1267859234), 352);
        codeToName.Add(352, StringTable.GetString2(1267859234));
        nameToCode.Add(StringTable.GetString2(1267859229), 353);
        codeToName.Add(353, StringTable.GetString2(1267859229));
        nameToCode.Add(StringTable.GetString2(1267859208), 376);
        codeToName.Add(376, StringTable.GetString2(1267859208));

        // Spacing Modifier Letters

        nameToCode.Add(StringTable.GetString2(1267859205), 710);
        codeToName.Add(710, StringTable.GetString2(1267859205));
        nameToCode.Add(StringTable.GetString2(1267857650), 732);
        codeToName.Add(732, StringTable.GetString2(1267857650));

        // General Punctuation

        nameToCode.Add(StringTable.GetString2(1267857646), 8194);
        codeToName.Add(8194, StringTable.GetString2(1267857646));
        nameToCode.Add(StringTable.GetString2(1267857627), 8195);
        codeToName.Add(8195, StringTable.GetString2(1267857627));
        nameToCode.Add(StringTable.GetString2(1267857616), 8201);
        codeToName.Add(8201, StringTable.GetString2(1267857616));
        nameToCode.Add(StringTable.GetString2(1267857603), 8204);
        codeToName.Add(8204, StringTable.GetString2(1267857603));
        nameToCode.Add(StringTable.GetString2(1267857592), 8205);
        codeToName.Add(8205, StringTable.GetString2(1267857592));
        nameToCode.Add(StringTable.GetString2(1267857590), 8206);
        codeToName.Add(8206, StringTable.GetString2(1267857590));
        nameToCode.Add(StringTable.GetString2(1267857580), 8207);
        codeToName.Add(8207, StringTable.GetString2(1267857580));
        nameToCode.Add(StringTable.GetString2(1267857562), 8211);
        codeToName.Add(8211, StringTable.GetString2(1267857562));
        nameToCode.Add(StringTable.GetString2(1267857558), 8212);
        codeToName.Add(8212, StringTable.GetString2(1267857558));
        nameToCode.Add(StringTable.GetString2(1267857538), 8216);
        codeToName.Add(8216, StringTable.GetString2(1267857538));
        nameToCode.Add(StringTable.GetString2(1267857534), 8217);
        codeToName.Add(8217, StringTable.GetString2(1267857534));
        nameToCode.Add(StringTable.GetString2(1267857514), 8218);
        codeToName.Add(8218, StringTable.GetString2(1267857514));
        nameToCode.Add(StringTable.GetString2(1267857510), 8220);
        codeToName.Add(8220, StringTable.GetString2(1267857510));
        nameToCode.Add(StringTable.GetString2(1267857490), 8221);
        codeToName.Add(8221, StringTable.GetString2(1267857490));
        nameToCode.Add(StringTable.GetString2(1267857486), 8222);
        codeToName.Add(8222, StringTable.GetString2(1267857486));
        nameToCode.Add(StringTable.GetString2(1267857466), 8224);
        codeToName.Add(8224, StringTable.GetString2(1267857466));
        nameToCode.Add(StringTable.GetString2(1267857461), 8225);
        codeToName.Add(8225, StringTable.GetString2(1267857461));
        nameToCode.Add(StringTable.GetString2(1267857440), 8240);
        codeToName.Add(8240, StringTable.GetString2(1267857440));
        nameToCode.Add(StringTable.GetString2(1267857427), 8249);
        codeToName.Add(8249, StringTable.GetString2(1267857427));
        nameToCode.Add(StringTable.GetString2(1267857422), 8250);
        codeToName.Add(8250, StringTable.GetString2(1267857422));

        // This entry sits outside any section heading. Like every other code here, it fits in one
        // UTF-16 char, so Convert.ToChar in Decode accepts it.
        nameToCode.Add(StringTable.GetString2(1267855968), 8364);
        codeToName.Add(8364, StringTable.GetString2(1267855968));
    }

    /// <summary>
    /// The constructor is private and empty, so no instance can be created and every member is used
    /// through the type.
    /// </summary>
    private HtmlEntities()
    {
    }

    /// <summary>
    /// Returns the shared static table itself, not a copy. Anything a caller adds or removes
    /// changes what every later EncodeWithOptions call produces.
    /// </summary>
    public static Hashtable GetCodeToNameTable()
    {
        Hashtable result = codeToName;
        return result;
    }

    /// <summary>
    /// Returns the shared static table itself, so changes made by a caller affect every later
    /// Decode call.
    /// </summary>
    public static Hashtable GetNameToCodeTable()
    {
        Hashtable result = nameToCode;
        return result;
    }

    /// <summary>
    /// Decodes a string that has been HTML-encoded.
    /// </summary>
    /// <param name="html">String to decode.</param>
    public static string Decode(string html)
    {
        // A null input returns null, and an empty input returns the same string instance. Only
        // non-empty input reaches the state machine.
        string result;
        if (html == null)
        {
            result = null;
        }
        else if (html.Length == 0)
        {
            result = html;
        }
        else
        {
            // The output builder starts at the input length, because decoding only shortens text,
            // except where unresolved references are written back with their markers.
            StringBuilder sb = new StringBuilder(html.Length);
            ParseState state = ParseState.Text;
            // Capacity 10 matches the most the buffer can hold: MaxEntitySize plus the one
            // character that triggers the flush.
            StringBuilder entity = new StringBuilder(10);
            int i = 0;
            // Each pass consumes exactly one input character, and i++ at the bottom advances it.
            // No state ever re-reads or skips a character.
            while (i < html.Length)
            {
                switch (state)
                {
                case ParseState.Text:
                    {
                        char c = html[i];
                        // Any character other than '&' is copied through unchanged, including a
                        // bare ';' or '#'.
                        if (c != '&')
                        {
                            sb.Append(html[i]);
                        }
                        else
                        {
                            // The '&' itself is dropped here. Each later path that abandons the
                            // reference writes back the StringTable key 1267857850 string in its
                            // place, before the buffered characters.
                            state = ParseState.EntityStart;
                        }

                        break;
                    }

                case ParseState.EntityStart:
                    {
                        char c = html[i];
                        // In this state only ';' and '&' are special. Every other character,
                        // including spaces and digits, is buffered.
                        switch (c)
                        {
                        case ';':
                            // An empty buffer at ';' means ';' came straight after '&'. Instead of
                            // a lookup, the string for key 1268180128 is appended, and the state
                            // returns to Text.
                            if (entity.Length == 0)
                            {
                                sb.Append(StringTable.GetString2(1268180128));
                            }
                            else
                            {
                                // A leading '#' selects numeric parsing. Anything else is treated
                                // as a name and looked up in nameToCode.
                                bool isNumeric = entity[0] == '#';
                                if (isNumeric)
                                {
                                    string text = entity.ToString();
                                    try
                                    {
                                        // Everything after '#' is trimmed and lowercased before
                                        // the base test. For example, "#65" gives "65", and "# 65
                                        // " also gives "65".
                                        string number = text.Substring(1).Trim().ToLower();
                                        // The prefix test runs on the trimmed, lowercased number.
                                        // When it matches, only the first character is removed
                                        // before the rest is parsed in base 16.
                                        bool isHex = number.StartsWith(StringTable.GetString2(1267913200));
                                        int fromBase;
                                        if (isHex)
                                        {
                                            fromBase = 16;
                                            number = number.Substring(1);
                                        }
                                        else
                                        {
                                            fromBase = 10;
                                        }

                                        // Convert.ToInt32 throws on an empty string, on characters
                                        // invalid for the base, or on a value outside int. The
                                        // catch below handles all of these. For example, "#65"
                                        // parses in base 10 to 65.
                                        int code = Convert.ToInt32(number, fromBase);
                                        // Convert.ToChar throws OverflowException for any code
                                        // below 0 or above 65535. So "#65" yields 'A', while
                                        // "#70000" parses but fails here and falls into the catch.
                                        sb.Append(Convert.ToChar(code));
                                    }
                                    catch
                                    {
                                        // On any failure the reference is written back as text,
                                        // between the key 1267851384 and key 1267943136 strings.
                                        // The text still includes its leading '#'.
                                        sb.Append(StringTable.GetString2(1267851384) + text + StringTable.GetString2(1267943136));
                                    }
                                }
                                else
                                {
                                    // The lookup is exact and case-sensitive. A missing key gives
                                    // null rather than an exception, so unknown names take the
                                    // branch below.
                                    object obj = nameToCode[entity.ToString()];
                                    bool isUnknown = obj == null;
                                    if (isUnknown)
                                    {
                                        // An unknown name is written back between the key
                                        // 1267857850 and key 1267943136 strings, so the text
                                        // survives in the output.
                                        sb.Append(StringTable.GetString2(1267857850) + entity + StringTable.GetString2(1267943136));
                                    }
                                    else
                                    {
                                        // The stored value was added as a boxed int, so unboxing
                                        // with (int) succeeds. Every code in the table is at most
                                        // 9830, well inside Convert.ToChar's range.
                                        int code = (int)obj;
                                        sb.Append(Convert.ToChar(code));
                                    }
                                }

                                // Clears the buffer after any non-empty reference, whether it
                                // resolved or not, so the next reference starts empty.
                                entity.Remove(0, entity.Length);
                            }

                            // After ';' the machine always returns to Text, in both the empty and
                            // the non-empty case.
                            state = ParseState.Text;
                            break;
                        // A second '&' before any ';' abandons the pending characters. They are
                        // written back with the key 1267857850 string in front, and the state
                        // stays EntityStart so the new '&' opens a fresh reference. For example,
                        // "&ab&cd;" writes back "ab" and then resolves "cd".
                        case '&':
                            {
                                // No closing marker is added here, unlike the ';' paths, because
                                // no ';' was seen for the abandoned reference.
                                sb.Append(StringTable.GetString2(1267857850) + entity);
                                entity.Remove(0, entity.Length);
                                break;
                            }
                        // Every other character is buffered. The length check runs after the
                        // append, so the flush happens on the 10th character.
                        default:
                            {
                                entity.Append(html[i]);
                                // For example, "&abcdefghij" flushes when 'j' makes the length 10.
                                // A ';' that follows is then plain text, because the state has
                                // already returned to Text.
                                bool isTooLong = entity.Length > MaxEntitySize;
                                if (isTooLong)
                                {
                                    // Returning to Text here means the rest of an overlong run is
                                    // copied verbatim. It is not re-scanned as a reference.
                                    state = ParseState.Text;
                                    sb.Append(StringTable.GetString2(1267857850) + entity);
                                    entity.Remove(0, entity.Length);
                                }

                                break;
                            }
                        }

                        break;
                    }
                }

                i++;
            }

            // Input that ends inside a reference, such as "x&amp" with no ';', gets its pending
            // characters written back so no input is lost.
            bool inEntity = state == ParseState.EntityStart;
            if (inEntity)
            {
                sb.Append(StringTable.GetString2(1267857850) + entity);
            }

            // The builder is always converted here, so a non-empty input always returns a new
            // string instance, even when nothing changed.
            result = sb.ToString();
        }

        return result;
    }

    /// <summary>
    /// Works on the node returned by node.mam(true) and returns that same node. It rewrites
    /// attribute values with EncodeText, and rewrites text only on nodes where mao() is false. A
    /// null node throws ArgumentNullException before any work.
    /// </summary>
    public static NavigableNode DecodeNode(NavigableNode node)
    {
        bool isNull = node == null;
        if (isNull)
        {
            // The parameter name passed to the exception comes from StringTable key 1268180127.
            throw new ArgumentNullException(StringTable.GetString2(1268180127));
        }

        // Every later step reads and changes this returned node, not the argument.
        NavigableNode result = node.mam(true);

        // Attribute values are passed to DecodeAttributes only when aiiq() returns true. That pass
        // uses EncodeText, which leaves the four ASCII characters as they are.
        bool hasAttributes = result.aiiq();
        if (hasAttributes)
        {
            DecodeAttributes(result.mam());
        }

        // When mao() is true, the child collection from aiif() goes to DecodeNodes. The node's own
        // text is then not rewritten, because the text branch lives only in the else.
        bool hasChildren = result.mao();
        if (hasChildren)
        {
            DecodeNodes(result.aiif());
        }
        else
        {
            // Only a node whose aiik() is NodeType.Text gets its Label rewritten. It passes
            // through EncodeWithOptions with named references and with encodeAllowedChars true, so
            // 34, 38, 60 and 62 are replaced as well as every code above 127.
            bool isText = result.aiik() == NodeType.Text;
            if (isText)
            {
                ((TextNode)result).Label(EncodeWithOptions(((TextNode)result).Label(), true, true));
            }
        }

        return result;
    }

    /// <summary>
    /// Encodes a string so that it can be embedded in an HTML/XML document.
    /// </summary>
    /// <param name="input">String to encode.</param>
    public static string EncodeText(string input)
    {
        // Same as EncodeEntities(input, true), which in turn is EncodeWithOptions(input, true,
        // false): named references where codeToName has one, and ASCII left untouched.
        string result = EncodeEntities(input, true);
        return result;
    }

    /// <summary>
    /// Encodes a string so that it can be embedded in an HTML/XML document.
    /// </summary>
    /// <param name="input">String to encode.</param>
    /// <param name="useNamedReferences">True to use named character references, False to use numeric character references.</param>
    public static string EncodeEntities(string input, bool useNamedReferences)
    {
        // Fixes encodeAllowedChars at false, so through this entry point only characters above 127
        // are ever replaced.
        string result = EncodeWithOptions(input, useNamedReferences, false);
        return result;
    }

    /// <summary>
    /// Encodes a string so that it can be embedded in an HTML/XML document.
    /// </summary>
    /// <param name="input">String to encode.</param>
    /// <param name="useNamedReferences">True to use named character references, False to use numeric character references.</param>
    /// <param name="encodeAllowedChars">True to encode allowed characters ("&quot;", "&lt;", "&gt;", and "&amp;"), False to leave them as is.</param>
    public static string EncodeWithOptions(string input, bool useNamedReferences, bool encodeAllowedChars)
    {
        string result;
        // A null input returns null, and an empty input returns the same instance, the same as in
        // Decode.
        if (input == null)
        {
            result = null;
        }
        else if (input.Length == 0)
        {
            result = input;
        }
        else
        {
            StringBuilder stringBuilder = new StringBuilder(input.Length);
            int i = 0;
            while (i < input.Length)
            {
                // Each UTF-16 unit is handled alone, as an int code. The int type is what makes
                // the codeToName lookup below match its boxed int keys.
                int code = input[i];
                bool mustEncode;
                // Codes 0 to 127 are copied unchanged unless encodeAllowedChars is set, and even
                // then only the four codes listed below are replaced. Control characters are never
                // replaced.
                if (code <= 127)
                {
                    if (encodeAllowedChars)
                    {
                        // These are the four ASCII codes that also have entries in codeToName, so
                        // with named references on they always get the named form.
                        switch (code)
                        {
                        case 34:
                        case 38:
                        case 60:
                        case 62:
                            mustEncode = true;
                            break;
                        default:
                            mustEncode = false;
                            break;
                        }
                    }
                    else
                    {
                        mustEncode = false;
                    }
                }
                else
                {
                    // Every code above 127 is replaced. For codes 128 to 159 codeToName has no
                    // entry, so they always get the numeric form.
                    mustEncode = true;
                }

                if (mustEncode)
                {
                    // The 'as string' cast gives null for codes with no entry, which forces the
                    // numeric form below.
                    string name = codeToName[code] as string;
                    // Numeric output is used when no name exists or when named references are
                    // turned off. For example, code 233 has an entry, so with useNamedReferences
                    // true it is written by name and with false as its decimal number.
                    bool useNumeric = name == null || !useNamedReferences;
                    if (useNumeric)
                    {
                        // The decimal code sits between the key 1267851384 and key 1267943136
                        // strings, the same pair Decode writes back when numeric parsing fails.
                        stringBuilder.Append(StringTable.GetString2(1267851384) + code + StringTable.GetString2(1267943136));
                    }
                    else
                    {
                        // The name sits between the key 1267857850 and key 1267943136 strings, the
                        // same markers Decode writes around an unknown name.
                        stringBuilder.Append(StringTable.GetString2(1267857850) + name + StringTable.GetString2(1267943136));
                    }
                }
                else
                {
                    // The unit is appended as-is. Appending input[i] rather than code keeps it a
                    // char, so a number is never appended by mistake.
                    stringBuilder.Append(input[i]);
                }

                i++;
            }

            result = stringBuilder.ToString();
        }

        return result;
    }

    /// <summary>
    /// Each attribute's amfh() value is passed through EncodeText and stored back with aftp. Only
    /// characters above 127 are replaced here, never the four ASCII characters.
    /// </summary>
    private static void DecodeAttributes(AttributeList attributes)
    {
        foreach (AttributeNode2 attribute in attributes)
        {
            attribute.aftp(EncodeText(attribute.amfh()));
        }
    }

    /// <summary>
    /// Applies the same steps as DecodeNode to each node in the collection. It recurses through
    /// aiif() for nodes whose mao() is true, so recursion depth follows the depth of the tree.
    /// </summary>
    private static void DecodeNodes(NodeCollection4 nodes)
    {
        foreach (NavigableNode node in nodes)
        {
            // Attributes are processed before children on every node, whether or not the node has
            // children.
            bool hasAttributes = node.aiiq();
            if (hasAttributes)
            {
                DecodeAttributes(node.mam());
            }

            // Nodes with children hand them to the next level of recursion, and only nodes without
            // children reach the text check.
            bool hasChildren = node.mao();
            if (hasChildren)
            {
                DecodeNodes(node.aiif());
            }
            else
            {
                // Text leaves are rewritten with named references and with the four ASCII
                // characters included. This is stricter than the attribute path, which uses
                // EncodeText.
                bool isText = node.aiik() == NodeType.Text;
                if (isText)
                {
                    ((TextNode)node).Label(EncodeWithOptions(((TextNode)node).Label(), true, true));
                }
            }
        }
    }
}
