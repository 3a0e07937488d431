/*
 * Declares a fixed table of entries as ConfigOption instances, each holding a name read from
 * StringTable, a value kind, a numeric category, an optional order inside a sub-group and a
 * default value. The static field initializers build the OptionNNN entries in textual order. The
 * internal alias fields below them give the same instances further names. The static constructor
 * then indexes each public entry by its raw name in Registry. Every writer ends in one AppendTo
 * method, which switches on the value kind to decide whether a number follows the token and
 * whether a default value is dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

/// <summary>
/// Instances are fixed after construction. The five private fields are assigned only in the
/// constructors and are read through the getters, ToString and AppendTo. FormatBase2 supplies the
/// WriteTo hook that this class overrides near its end.
/// </summary>
internal sealed class ConfigOption : FormatBase2 {
    /// <summary>
    /// Category 1 entries. Option001 is kind 1, so AppendTo writes its token and adds a number only
    /// when writeName is true. Option002 and Option003 are kind 4. Because Option003 defaults to 1,
    /// AppendTo(raw, 1) and WriteTo write nothing for it, while any other value writes the token
    /// followed by that value.
    /// </summary>
    public static readonly ConfigOption Option001 = new ConfigOption(StringTable.GetString2(1267847076), (OptionKind)1, (DataType)1);
    public static readonly ConfigOption Option002 = new ConfigOption(StringTable.GetString2(1267922163), (OptionKind)4, (DataType)1);
    public static readonly ConfigOption Option003 = new ConfigOption(StringTable.GetString2(1267847059), (OptionKind)4, (DataType)1, 1);
    /// <summary>
    /// Category 24 pair of kind 4 entries that keep the constructor's kind-4 default of 0.
    /// AppendTo(raw, 0) writes nothing, and AppendTo(raw, 3) writes the token then 3. The aliases
    /// qan and InfoFont both hold Option004, and qao and InfoLanguage both hold Option005.
    /// </summary>
    public static readonly ConfigOption Option004 = new ConfigOption(StringTable.GetString2(1267847050), (OptionKind)4, (DataType)24);
    public static readonly ConfigOption Option005 = new ConfigOption(StringTable.GetString2(1267847047), (OptionKind)4, (DataType)24);
    /// <summary>
    /// Category 2 begins here and runs through Option072, mixing kinds 0, 3 and 4. Kind 0 entries
    /// such as this one always print as a bare token, because the default branch of AppendTo
    /// ignores the number. Kind 3 entries get a default of 1 from the base constructor when none is
    /// passed.
    /// </summary>
    public static readonly ConfigOption Option006 = new ConfigOption(StringTable.GetString2(1267847026), (OptionKind)0, (DataType)2);
    public static readonly ConfigOption Option007 = new ConfigOption(StringTable.GetString2(1267764841), (OptionKind)4, (DataType)2);
    public static readonly ConfigOption Option008 = new ConfigOption(StringTable.GetString2(1267767493), (OptionKind)3, (DataType)2);
    public static readonly ConfigOption Option009 = new ConfigOption(StringTable.GetString2(1267826106), (OptionKind)3, (DataType)2);
    public static readonly ConfigOption Option010 = new ConfigOption(StringTable.GetString2(1267847022), (OptionKind)4, (DataType)2);
    public static readonly ConfigOption Option011 = new ConfigOption(StringTable.GetString2(1267847013), (OptionKind)4, (DataType)2);
    /// <summary>
    /// The only category 2 entry with a non-zero default outside the order groups. As a kind 4
    /// entry, AppendTo(raw, 100) appends nothing for it, while AppendTo(raw, 90) appends the token
    /// and 90, and AppendTo(raw, 100, true) forces the token and 100.
    /// </summary>
    public static readonly ConfigOption Option012 = new ConfigOption(StringTable.GetString2(1267847004), (OptionKind)4, (DataType)2, 100);
    public static readonly ConfigOption Option013 = new ConfigOption(StringTable.GetString2(1267965587), (OptionKind)4, (DataType)2);
    public static readonly ConfigOption Option014 = new ConfigOption(StringTable.GetString2(1267846979), (OptionKind)4, (DataType)2);
    public static readonly ConfigOption Option015 = new ConfigOption(StringTable.GetString2(1267821543), (OptionKind)4, (DataType)2);
    public static readonly ConfigOption Option016 = new ConfigOption(StringTable.GetString2(1267846973), (OptionKind)4, (DataType)2);
    public static readonly ConfigOption Option017 = new ConfigOption(StringTable.GetString2(1267846964), (OptionKind)4, (DataType)2);
    public static readonly ConfigOption Option018 = new ConfigOption(StringTable.GetString2(1267826063), (OptionKind)4, (DataType)2);
    public static readonly ConfigOption Option019 = new ConfigOption(StringTable.GetString2(1267921353), (OptionKind)3, (DataType)2);
    public static readonly ConfigOption Option020 = new ConfigOption(StringTable.GetString2(1267846950), (OptionKind)0, (DataType)2);
    public static readonly ConfigOption Option021 = new ConfigOption(StringTable.GetString2(1267846933), (OptionKind)3, (DataType)2);
    public static readonly ConfigOption Option022 = new ConfigOption(StringTable.GetString2(1267825947), (OptionKind)3, (DataType)2);
    public static readonly ConfigOption Option023 = new ConfigOption(StringTable.GetString2(1267858975), (OptionKind)0, (DataType)2);
    public static readonly ConfigOption Option024 = new ConfigOption(StringTable.GetString2(1267851665), (OptionKind)0, (DataType)2);
    public static readonly ConfigOption Option025 = new ConfigOption(StringTable.GetString2(1267846913), (OptionKind)4, (DataType)2);
    /// <summary>
    /// Option026 through Option042 form order group 1 in category 2: all kind 3, with distinct
    /// defaults 1 to 17 in declaration order. The five-argument constructor stores the order first
    /// and then overwrites the kind-3 default of 1 with the passed value. AppendTo never reads
    /// these defaults for kind 3, so they only reach callers of GetDefaultValue.
    /// </summary>
    public static readonly ConfigOption Option026 = new ConfigOption(StringTable.GetString2(1267851478), (OptionKind)3, 1, (DataType)2, 1);
    public static readonly ConfigOption Option027 = new ConfigOption(StringTable.GetString2(1267845375), (OptionKind)3, 1, (DataType)2, 2);
    public static readonly ConfigOption Option028 = new ConfigOption(StringTable.GetString2(1267845365), (OptionKind)3, 1, (DataType)2, 3);
    public static readonly ConfigOption Option029 = new ConfigOption(StringTable.GetString2(1267845344), (OptionKind)3, 1, (DataType)2, 4);
    public static readonly ConfigOption Option030 = new ConfigOption(StringTable.GetString2(1267845330), (OptionKind)3, 1, (DataType)2, 5);
    public static readonly ConfigOption Option031 = new ConfigOption(StringTable.GetString2(1267845315), (OptionKind)3, 1, (DataType)2, 6);
    public static readonly ConfigOption Option032 = new ConfigOption(StringTable.GetString2(1267845304), (OptionKind)3, 1, (DataType)2, 7);
    public static readonly ConfigOption Option033 = new ConfigOption(StringTable.GetString2(1267845290), (OptionKind)3, 1, (DataType)2, 8);
    public static readonly ConfigOption Option034 = new ConfigOption(StringTable.GetString2(1267845284), (OptionKind)3, 1, (DataType)2, 9);
    public static readonly ConfigOption Option035 = new ConfigOption(StringTable.GetString2(1267845265), (OptionKind)3, 1, (DataType)2, 10);
    public static readonly ConfigOption Option036 = new ConfigOption(StringTable.GetString2(1267845261), (OptionKind)3, 1, (DataType)2, 11);
    public static readonly ConfigOption Option037 = new ConfigOption(StringTable.GetString2(1267845246), (OptionKind)3, 1, (DataType)2, 12);
    public static readonly ConfigOption Option038 = new ConfigOption(StringTable.GetString2(1267845230), (OptionKind)3, 1, (DataType)2, 13);
    public static readonly ConfigOption Option039 = new ConfigOption(StringTable.GetString2(1267845213), (OptionKind)3, 1, (DataType)2, 14);
    public static readonly ConfigOption Option040 = new ConfigOption(StringTable.GetString2(1267845197), (OptionKind)3, 1, (DataType)2, 15);
    public static readonly ConfigOption Option041 = new ConfigOption(StringTable.GetString2(1267845180), (OptionKind)3, 1, (DataType)2, 16);
    public static readonly ConfigOption Option042 = new ConfigOption(StringTable.GetString2(1267845162), (OptionKind)3, 1, (DataType)2, 17);
    /// <summary>
    /// Option043 also carries order 1 but is kind 0. It keeps the constructor's default of 0,
    /// because the overload that takes an order and no default leaves defaultValue as the base
    /// constructor set it.
    /// </summary>
    public static readonly ConfigOption Option043 = new ConfigOption(StringTable.GetString2(1267845157), (OptionKind)0, 1, (DataType)2);
    public static readonly ConfigOption Option044 = new ConfigOption(StringTable.GetString2(1267845136), (OptionKind)4, (DataType)2);
    public static readonly ConfigOption Option045 = new ConfigOption(StringTable.GetString2(1267922050), (OptionKind)3, (DataType)2);
    public static readonly ConfigOption Option046 = new ConfigOption(StringTable.GetString2(1267845135), (OptionKind)3, (DataType)2);
    public static readonly ConfigOption Option047 = new ConfigOption(StringTable.GetString2(1267845124), (OptionKind)3, (DataType)2);
    public static readonly ConfigOption Option048 = new ConfigOption(StringTable.GetString2(1267845622), (OptionKind)3, (DataType)2);
    /// <summary>
    /// Order group 2 in category 2, all kind 0. Their defaults run 2, 1, 3, 4, 5, so for the first
    /// two the declaration order does not follow the default order. A caller that needs the
    /// sequence has to sort by GetDefaultValue rather than by field position.
    /// </summary>
    public static readonly ConfigOption Option049 = new ConfigOption(StringTable.GetString2(1267845600), (OptionKind)0, 2, (DataType)2, 2);
    public static readonly ConfigOption Option050 = new ConfigOption(StringTable.GetString2(1267845596), (OptionKind)0, 2, (DataType)2, 1);
    public static readonly ConfigOption Option051 = new ConfigOption(StringTable.GetString2(1267845576), (OptionKind)0, 2, (DataType)2, 3);
    public static readonly ConfigOption Option052 = new ConfigOption(StringTable.GetString2(1267845573), (OptionKind)0, 2, (DataType)2, 4);
    public static readonly ConfigOption Option053 = new ConfigOption(StringTable.GetString2(1267845554), (OptionKind)0, 2, (DataType)2, 5);
    /// <summary>
    /// Kind 3 entries declared without a default hold 1 from the base constructor. AppendTo writes
    /// their token alone for any non-zero value, and appends 0 only when the value is 0.
    /// </summary>
    public static readonly ConfigOption Option054 = new ConfigOption(StringTable.GetString2(1267845551), (OptionKind)3, (DataType)2);
    public static readonly ConfigOption Option055 = new ConfigOption(StringTable.GetString2(1267845542), (OptionKind)3, (DataType)2);
    public static readonly ConfigOption Option056 = new ConfigOption(StringTable.GetString2(1267845522), (OptionKind)4, (DataType)2);
    public static readonly ConfigOption Option057 = new ConfigOption(StringTable.GetString2(1267845512), (OptionKind)4, (DataType)2);
    public static readonly ConfigOption Option058 = new ConfigOption(StringTable.GetString2(1267845510), (OptionKind)4, (DataType)2);
    public static readonly ConfigOption Option059 = new ConfigOption(StringTable.GetString2(1267845500), (OptionKind)4, (DataType)2);
    public static readonly ConfigOption Option060 = new ConfigOption(StringTable.GetString2(1267845485), (OptionKind)4, (DataType)2);
    public static readonly ConfigOption Option061 = new ConfigOption(StringTable.GetString2(1267845476), (OptionKind)4, (DataType)2);
    public static readonly ConfigOption Option062 = new ConfigOption(StringTable.GetString2(1267845458), (OptionKind)3, (DataType)2);
    public static readonly ConfigOption Option063 = new ConfigOption(StringTable.GetString2(1267845449), (OptionKind)4, (DataType)2);
    public static readonly ConfigOption Option064 = new ConfigOption(StringTable.GetString2(1267845445), (OptionKind)3, (DataType)2);
    public static readonly ConfigOption Option065 = new ConfigOption(StringTable.GetString2(1267845425), (OptionKind)3, (DataType)2);
    public static readonly ConfigOption Option066 = new ConfigOption(StringTable.GetString2(1267845420), (OptionKind)3, (DataType)2);
    public static readonly ConfigOption Option067 = new ConfigOption(StringTable.GetString2(1267845400), (OptionKind)3, (DataType)2);
    /// <summary>
    /// Order group 3 in category 2: kind 3 entries with defaults 1, 2, 6 and 16, plus Option071, a
    /// kind 0 member with default 0. The same four defaults and a trailing kind 0 member recur as
    /// order group 3 in category 20, Option480 to Option484.
    /// </summary>
    public static readonly ConfigOption Option068 = new ConfigOption(StringTable.GetString2(1267845386), (OptionKind)3, 3, (DataType)2, 1);
    public static readonly ConfigOption Option069 = new ConfigOption(StringTable.GetString2(1267845376), (OptionKind)3, 3, (DataType)2, 2);
    public static readonly ConfigOption Option070 = new ConfigOption(StringTable.GetString2(1267845885), (OptionKind)3, 3, (DataType)2, 6);
    public static readonly ConfigOption Option071 = new ConfigOption(StringTable.GetString2(1267845865), (OptionKind)0, 3, (DataType)2);
    public static readonly ConfigOption Option072 = new ConfigOption(StringTable.GetString2(1267845851), (OptionKind)3, 3, (DataType)2, 16);
    /// <summary>
    /// Category 3 opens with three kind 4 entries at default 0. Each writes its number only when
    /// the number is non-zero or writeName forces it.
    /// </summary>
    public static readonly ConfigOption Option073 = new ConfigOption(StringTable.GetString2(1267845840), (OptionKind)4, (DataType)3);
    public static readonly ConfigOption Option074 = new ConfigOption(StringTable.GetString2(1267845836), (OptionKind)4, (DataType)3);
    public static readonly ConfigOption Option075 = new ConfigOption(StringTable.GetString2(1267845817), (OptionKind)4, (DataType)3);
    /// <summary>
    /// Option076 onward are kind 0 entries in category 3 carrying defaults 1 through 28, none with
    /// an order. The default is not a unique key here: 9, 10 and 0 each appear on more than one
    /// entry, so a search by category and default can match several entries.
    /// </summary>
    public static readonly ConfigOption Option076 = new ConfigOption(StringTable.GetString2(1267845812), (OptionKind)0, (DataType)3, 1);
    public static readonly ConfigOption Option077 = new ConfigOption(StringTable.GetString2(1267845792), (OptionKind)0, (DataType)3, 2);
    public static readonly ConfigOption Option078 = new ConfigOption(StringTable.GetString2(1267845779), (OptionKind)0, (DataType)3, 3);
    public static readonly ConfigOption Option079 = new ConfigOption(StringTable.GetString2(1267845774), (OptionKind)0, (DataType)3, 4);
    public static readonly ConfigOption Option080 = new ConfigOption(StringTable.GetString2(1267845753), (OptionKind)0, (DataType)3, 5);
    public static readonly ConfigOption Option081 = new ConfigOption(StringTable.GetString2(1267845739), (OptionKind)0, (DataType)3, 6);
    public static readonly ConfigOption Option082 = new ConfigOption(StringTable.GetString2(1267845732), (OptionKind)0, (DataType)3, 7);
    public static readonly ConfigOption Option083 = new ConfigOption(StringTable.GetString2(1267845717), (OptionKind)0, (DataType)3, 8);
    public static readonly ConfigOption Option084 = new ConfigOption(StringTable.GetString2(1267845700), (OptionKind)0, (DataType)3, 9);
    public static readonly ConfigOption Option085 = new ConfigOption(StringTable.GetString2(1267845684), (OptionKind)0, (DataType)3, 9);
    public static readonly ConfigOption Option086 = new ConfigOption(StringTable.GetString2(1267845658), (OptionKind)0, (DataType)3, 10);
    public static readonly ConfigOption Option087 = new ConfigOption(StringTable.GetString2(1267845641), (OptionKind)0, (DataType)3, 10);
    public static readonly ConfigOption Option088 = new ConfigOption(StringTable.GetString2(1267846140), (OptionKind)0, (DataType)3, 11);
    /// <summary>
    /// An explicit default of 0 on a kind 0 entry matches what the base constructor already
    /// assigns. Calling the overload therefore leaves the value unchanged.
    /// </summary>
    public static readonly ConfigOption Option089 = new ConfigOption(StringTable.GetString2(1267846124), (OptionKind)0, (DataType)3, 0);
    public static readonly ConfigOption Option090 = new ConfigOption(StringTable.GetString2(1267846109), (OptionKind)0, (DataType)3, 12);
    public static readonly ConfigOption Option091 = new ConfigOption(StringTable.GetString2(1267846092), (OptionKind)0, (DataType)3, 13);
    public static readonly ConfigOption Option092 = new ConfigOption(StringTable.GetString2(1267846067), (OptionKind)0, (DataType)3, 14);
    public static readonly ConfigOption Option093 = new ConfigOption(StringTable.GetString2(1267846050), (OptionKind)0, (DataType)3, 15);
    public static readonly ConfigOption Option094 = new ConfigOption(StringTable.GetString2(1267846033), (OptionKind)0, (DataType)3, 16);
    public static readonly ConfigOption Option095 = new ConfigOption(StringTable.GetString2(1267846022), (OptionKind)0, (DataType)3, 17);
    public static readonly ConfigOption Option096 = new ConfigOption(StringTable.GetString2(1267846005), (OptionKind)0, (DataType)3, 18);
    public static readonly ConfigOption Option097 = new ConfigOption(StringTable.GetString2(1267845988), (OptionKind)0, (DataType)3, 19);
    public static readonly ConfigOption Option098 = new ConfigOption(StringTable.GetString2(1267845961), (OptionKind)0, (DataType)3, 20);
    public static readonly ConfigOption Option099 = new ConfigOption(StringTable.GetString2(1267845944), (OptionKind)0, (DataType)3, 21);
    public static readonly ConfigOption Option100 = new ConfigOption(StringTable.GetString2(1267845935), (OptionKind)0, (DataType)3, 22);
    public static readonly ConfigOption Option101 = new ConfigOption(StringTable.GetString2(1267845916), (OptionKind)0, (DataType)3, 23);
    public static readonly ConfigOption Option102 = new ConfigOption(StringTable.GetString2(1267845901), (OptionKind)0, (DataType)3, 24);
    public static readonly ConfigOption Option103 = new ConfigOption(StringTable.GetString2(1267840252), (OptionKind)0, (DataType)3, 25);
    public static readonly ConfigOption Option104 = new ConfigOption(StringTable.GetString2(1267840231), (OptionKind)0, (DataType)3, 26);
    public static readonly ConfigOption Option105 = new ConfigOption(StringTable.GetString2(1267840214), (OptionKind)0, (DataType)3, 27);
    public static readonly ConfigOption Option106 = new ConfigOption(StringTable.GetString2(1267840196), (OptionKind)0, (DataType)3, 28);
    public static readonly ConfigOption Option107 = new ConfigOption(StringTable.GetString2(1267840180), (OptionKind)0, (DataType)3, 0);
    public static readonly ConfigOption Option108 = new ConfigOption(StringTable.GetString2(1267840166), (OptionKind)0, (DataType)3, 0);
    /// <summary>
    /// Category 4 starts here and runs to Option180. Its sub-groups use the orders 101 to 106, and
    /// each group's defaults count up from 0.
    /// </summary>
    public static readonly ConfigOption Option109 = new ConfigOption(StringTable.GetString2(1267840144), (OptionKind)0, (DataType)4);
    public static readonly ConfigOption Option110 = new ConfigOption(StringTable.GetString2(1267840141), (OptionKind)0, (DataType)4);
    /// <summary>
    /// Kind 4 with default 1. WriteTo and AppendTo(raw) both pass 1 and false, so for this entry
    /// they append nothing. AppendTo(raw, 1, true) is needed to force the token and 1 out.
    /// </summary>
    public static readonly ConfigOption Option111 = new ConfigOption(StringTable.GetString2(1267840121), (OptionKind)4, (DataType)4, 1);
    public static readonly ConfigOption Option112 = new ConfigOption(StringTable.GetString2(1267840118), (OptionKind)0, (DataType)4);
    public static readonly ConfigOption Option113 = new ConfigOption(StringTable.GetString2(1267947941), (OptionKind)4, (DataType)4);
    /// <summary>
    /// Option114 to Option118 have the defaults 0, 2, 1, 3, 4 but no order argument, so GetOrder
    /// returns 0 for them.
    /// </summary>
    public static readonly ConfigOption Option114 = new ConfigOption(StringTable.GetString2(1267840097), (OptionKind)0, (DataType)4, 0);
    public static readonly ConfigOption Option115 = new ConfigOption(StringTable.GetString2(1267840088), (OptionKind)0, (DataType)4, 2);
    public static readonly ConfigOption Option116 = new ConfigOption(StringTable.GetString2(1267840087), (OptionKind)0, (DataType)4, 1);
    public static readonly ConfigOption Option117 = new ConfigOption(StringTable.GetString2(1267840078), (OptionKind)0, (DataType)4, 3);
    public static readonly ConfigOption Option118 = new ConfigOption(StringTable.GetString2(1267840069), (OptionKind)0, (DataType)4, 4);
    public static readonly ConfigOption Option119 = new ConfigOption(StringTable.GetString2(1267840060), (OptionKind)4, (DataType)4);
    public static readonly ConfigOption Option120 = new ConfigOption(StringTable.GetString2(1267853133), (OptionKind)4, (DataType)4);
    public static readonly ConfigOption Option121 = new ConfigOption(StringTable.GetString2(1267840043), (OptionKind)4, (DataType)4);
    public static readonly ConfigOption Option122 = new ConfigOption(StringTable.GetString2(1267840034), (OptionKind)4, (DataType)4);
    public static readonly ConfigOption Option123 = new ConfigOption(StringTable.GetString2(1267840025), (OptionKind)4, (DataType)4);
    public static readonly ConfigOption Option124 = new ConfigOption(StringTable.GetString2(1267840016), (OptionKind)3, (DataType)4);
    public static readonly ConfigOption Option125 = new ConfigOption(StringTable.GetString2(1267840003), (OptionKind)3, (DataType)4);
    public static readonly ConfigOption Option126 = new ConfigOption(StringTable.GetString2(1267840510), (OptionKind)4, (DataType)4);
    public static readonly ConfigOption Option127 = new ConfigOption(StringTable.GetString2(1267840501), (OptionKind)0, (DataType)4);
    public static readonly ConfigOption Option128 = new ConfigOption(StringTable.GetString2(1267840481), (OptionKind)0, (DataType)4);
    public static readonly ConfigOption Option129 = new ConfigOption(StringTable.GetString2(1267840477), (OptionKind)0, (DataType)4);
    public static readonly ConfigOption Option130 = new ConfigOption(StringTable.GetString2(1267840457), (OptionKind)0, (DataType)4);
    public static readonly ConfigOption Option131 = new ConfigOption(StringTable.GetString2(1267840453), (OptionKind)0, (DataType)4);
    public static readonly ConfigOption Option132 = new ConfigOption(StringTable.GetString2(1267840439), (OptionKind)0, (DataType)4);
    public static readonly ConfigOption Option133 = new ConfigOption(StringTable.GetString2(1267840417), (OptionKind)0, (DataType)4);
    public static readonly ConfigOption Option134 = new ConfigOption(StringTable.GetString2(1267840415), (OptionKind)4, (DataType)4);
    public static readonly ConfigOption Option135 = new ConfigOption(StringTable.GetString2(1267840394), (OptionKind)4, (DataType)4);
    public static readonly ConfigOption Option136 = new ConfigOption(StringTable.GetString2(1267767634), (OptionKind)4, (DataType)4);
    public static readonly ConfigOption Option137 = new ConfigOption(StringTable.GetString2(1267825740), (OptionKind)4, (DataType)4);
    public static readonly ConfigOption Option138 = new ConfigOption(StringTable.GetString2(1267840388), (OptionKind)0, (DataType)4);
    public static readonly ConfigOption Option139 = new ConfigOption(StringTable.GetString2(1267840372), (OptionKind)0, (DataType)4);
    public static readonly ConfigOption Option140 = new ConfigOption(StringTable.GetString2(1267840346), (OptionKind)4, (DataType)4);
    public static readonly ConfigOption Option141 = new ConfigOption(StringTable.GetString2(1267840343), (OptionKind)4, (DataType)4);
    /// <summary>
    /// Order group 101: three kind 0 entries with defaults 0, 1 and 2.
    /// </summary>
    public static readonly ConfigOption Option142 = new ConfigOption(StringTable.GetString2(1267840332), (OptionKind)0, 101, (DataType)4, 0);
    public static readonly ConfigOption Option143 = new ConfigOption(StringTable.GetString2(1267840312), (OptionKind)0, 101, (DataType)4, 1);
    public static readonly ConfigOption Option144 = new ConfigOption(StringTable.GetString2(1267840309), (OptionKind)0, 101, (DataType)4, 2);
    public static readonly ConfigOption Option145 = new ConfigOption(StringTable.GetString2(1267840289), (OptionKind)4, (DataType)4);
    public static readonly ConfigOption Option146 = new ConfigOption(StringTable.GetString2(1267840286), (OptionKind)4, (DataType)4);
    /// <summary>
    /// Order group 102: defaults 0 to 4 in declaration order.
    /// </summary>
    public static readonly ConfigOption Option147 = new ConfigOption(StringTable.GetString2(1267840264), (OptionKind)0, 102, (DataType)4, 0);
    public static readonly ConfigOption Option148 = new ConfigOption(StringTable.GetString2(1267840260), (OptionKind)0, 102, (DataType)4, 1);
    public static readonly ConfigOption Option149 = new ConfigOption(StringTable.GetString2(1267840752), (OptionKind)0, 102, (DataType)4, 2);
    public static readonly ConfigOption Option150 = new ConfigOption(StringTable.GetString2(1267840748), (OptionKind)0, 102, (DataType)4, 3);
    public static readonly ConfigOption Option151 = new ConfigOption(StringTable.GetString2(1267840728), (OptionKind)0, 102, (DataType)4, 4);
    /// <summary>
    /// Order group 103: defaults 0 to 2.
    /// </summary>
    public static readonly ConfigOption Option152 = new ConfigOption(StringTable.GetString2(1267840724), (OptionKind)0, 103, (DataType)4, 0);
    public static readonly ConfigOption Option153 = new ConfigOption(StringTable.GetString2(1267840704), (OptionKind)0, 103, (DataType)4, 1);
    public static readonly ConfigOption Option154 = new ConfigOption(StringTable.GetString2(1267840701), (OptionKind)0, 103, (DataType)4, 2);
    public static readonly ConfigOption Option155 = new ConfigOption(StringTable.GetString2(1267840680), (OptionKind)4, (DataType)4);
    public static readonly ConfigOption Option156 = new ConfigOption(StringTable.GetString2(1267840677), (OptionKind)4, (DataType)4);
    /// <summary>
    /// Order group 104: defaults 0 to 5.
    /// </summary>
    public static readonly ConfigOption Option157 = new ConfigOption(StringTable.GetString2(1267840663), (OptionKind)0, 104, (DataType)4, 0);
    public static readonly ConfigOption Option158 = new ConfigOption(StringTable.GetString2(1267840642), (OptionKind)0, 104, (DataType)4, 1);
    public static readonly ConfigOption Option159 = new ConfigOption(StringTable.GetString2(1267840638), (OptionKind)0, 104, (DataType)4, 2);
    public static readonly ConfigOption Option160 = new ConfigOption(StringTable.GetString2(1267840618), (OptionKind)0, 104, (DataType)4, 3);
    public static readonly ConfigOption Option161 = new ConfigOption(StringTable.GetString2(1267840614), (OptionKind)0, 104, (DataType)4, 4);
    public static readonly ConfigOption Option162 = new ConfigOption(StringTable.GetString2(1267840593), (OptionKind)0, 104, (DataType)4, 5);
    public static readonly ConfigOption Option163 = new ConfigOption(StringTable.GetString2(1267840579), (OptionKind)4, (DataType)4);
    /// <summary>
    /// Order group 105 starts with Option164 at default 0. It then resumes after three kind 4
    /// entries, with Option168 to Option172 at defaults 1 to 5. Membership comes from the order
    /// value, not from the entries being declared together.
    /// </summary>
    public static readonly ConfigOption Option164 = new ConfigOption(StringTable.GetString2(1267851426), (OptionKind)0, 105, (DataType)4, 0);
    public static readonly ConfigOption Option165 = new ConfigOption(StringTable.GetString2(1267840573), (OptionKind)4, (DataType)4);
    public static readonly ConfigOption Option166 = new ConfigOption(StringTable.GetString2(1267840558), (OptionKind)4, (DataType)4);
    public static readonly ConfigOption Option167 = new ConfigOption(StringTable.GetString2(1267840543), (OptionKind)4, (DataType)4);
    public static readonly ConfigOption Option168 = new ConfigOption(StringTable.GetString2(1267840520), (OptionKind)0, 105, (DataType)4, 1);
    public static readonly ConfigOption Option169 = new ConfigOption(StringTable.GetString2(1267841018), (OptionKind)0, 105, (DataType)4, 2);
    public static readonly ConfigOption Option170 = new ConfigOption(StringTable.GetString2(1267841000), (OptionKind)0, 105, (DataType)4, 3);
    public static readonly ConfigOption Option171 = new ConfigOption(StringTable.GetString2(1267840991), (OptionKind)0, 105, (DataType)4, 4);
    public static readonly ConfigOption Option172 = new ConfigOption(StringTable.GetString2(1267840975), (OptionKind)0, 105, (DataType)4, 5);
    /// <summary>
    /// The second kind 4 entry in category 4 with default 1. As with Option111, a value of 1 is
    /// omitted unless writeName is true.
    /// </summary>
    public static readonly ConfigOption Option173 = new ConfigOption(StringTable.GetString2(1267840957), (OptionKind)4, (DataType)4, 1);
    public static readonly ConfigOption Option174 = new ConfigOption(StringTable.GetString2(1267840941), (OptionKind)4, (DataType)4);
    public static readonly ConfigOption Option175 = new ConfigOption(StringTable.GetString2(1267840926), (OptionKind)4, (DataType)4);
    /// <summary>
    /// Order group 106: defaults 0 to 4, closing category 4.
    /// </summary>
    public static readonly ConfigOption Option176 = new ConfigOption(StringTable.GetString2(1267840909), (OptionKind)0, 106, (DataType)4, 0);
    public static readonly ConfigOption Option177 = new ConfigOption(StringTable.GetString2(1267840893), (OptionKind)0, 106, (DataType)4, 1);
    public static readonly ConfigOption Option178 = new ConfigOption(StringTable.GetString2(1267840877), (OptionKind)0, 106, (DataType)4, 2);
    public static readonly ConfigOption Option179 = new ConfigOption(StringTable.GetString2(1267840861), (OptionKind)0, 106, (DataType)4, 3);
    public static readonly ConfigOption Option180 = new ConfigOption(StringTable.GetString2(1267840844), (OptionKind)0, 106, (DataType)4, 4);
    /// <summary>
    /// Category 5 has two kind 4 entries, then two runs of kind 0 defaults, 1 to 3 and 1 to 6. Both
    /// runs have order 0, so GetOrder cannot tell them apart; only declaration position separates
    /// them.
    /// </summary>
    public static readonly ConfigOption Option181 = new ConfigOption(StringTable.GetString2(1267840819), (OptionKind)4, (DataType)5);
    public static readonly ConfigOption Option182 = new ConfigOption(StringTable.GetString2(1267762656), (OptionKind)4, (DataType)5);
    public static readonly ConfigOption Option183 = new ConfigOption(StringTable.GetString2(1267840810), (OptionKind)0, (DataType)5, 1);
    public static readonly ConfigOption Option184 = new ConfigOption(StringTable.GetString2(1267840800), (OptionKind)0, (DataType)5, 2);
    public static readonly ConfigOption Option185 = new ConfigOption(StringTable.GetString2(1267840798), (OptionKind)0, (DataType)5, 3);
    public static readonly ConfigOption Option186 = new ConfigOption(StringTable.GetString2(1267840778), (OptionKind)0, (DataType)5, 1);
    public static readonly ConfigOption Option187 = new ConfigOption(StringTable.GetString2(1267840774), (OptionKind)0, (DataType)5, 2);
    public static readonly ConfigOption Option188 = new ConfigOption(StringTable.GetString2(1267839217), (OptionKind)0, (DataType)5, 3);
    public static readonly ConfigOption Option189 = new ConfigOption(StringTable.GetString2(1267839212), (OptionKind)0, (DataType)5, 4);
    public static readonly ConfigOption Option190 = new ConfigOption(StringTable.GetString2(1267839193), (OptionKind)0, (DataType)5, 5);
    public static readonly ConfigOption Option191 = new ConfigOption(StringTable.GetString2(1267839190), (OptionKind)0, (DataType)5, 6);
    /// <summary>
    /// Category 6 runs to Option247. Option192 is kind 1 and the rest are kinds 0 and 4. Several
    /// runs of kind 0 defaults restart without any order value: 0 to 2 at Option203, 0 to 2 at
    /// Option227, 0 to 4 at Option232, 0 to 5 at Option239 and 0 to 2 at Option245.
    /// </summary>
    public static readonly ConfigOption Option192 = new ConfigOption(StringTable.GetString2(1267839171), (OptionKind)1, (DataType)6);
    public static readonly ConfigOption Option193 = new ConfigOption(StringTable.GetString2(1267839158), (OptionKind)0, (DataType)6);
    public static readonly ConfigOption Option194 = new ConfigOption(StringTable.GetString2(1267839138), (OptionKind)4, (DataType)6);
    public static readonly ConfigOption Option195 = new ConfigOption(StringTable.GetString2(1267839133), (OptionKind)4, (DataType)6);
    public static readonly ConfigOption Option196 = new ConfigOption(StringTable.GetString2(1267839124), (OptionKind)4, (DataType)6);
    public static readonly ConfigOption Option197 = new ConfigOption(StringTable.GetString2(1267839105), (OptionKind)4, (DataType)6);
    public static readonly ConfigOption Option198 = new ConfigOption(StringTable.GetString2(1267839090), (OptionKind)0, (DataType)6);
    public static readonly ConfigOption Option199 = new ConfigOption(StringTable.GetString2(1267839084), (OptionKind)4, (DataType)6);
    public static readonly ConfigOption Option200 = new ConfigOption(StringTable.GetString2(1267839071), (OptionKind)0, (DataType)6);
    public static readonly ConfigOption Option201 = new ConfigOption(StringTable.GetString2(1267839051), (OptionKind)4, (DataType)6);
    public static readonly ConfigOption Option202 = new ConfigOption(StringTable.GetString2(1267839046), (OptionKind)4, (DataType)6);
    /// <summary>
    /// The first of those runs. As for every kind 0 entry, the default never appears in AppendTo
    /// output.
    /// </summary>
    public static readonly ConfigOption Option203 = new ConfigOption(StringTable.GetString2(1267839027), (OptionKind)0, (DataType)6, 0);
    public static readonly ConfigOption Option204 = new ConfigOption(StringTable.GetString2(1267839016), (OptionKind)0, (DataType)6, 1);
    public static readonly ConfigOption Option205 = new ConfigOption(StringTable.GetString2(1267839013), (OptionKind)0, (DataType)6, 2);
    public static readonly ConfigOption Option206 = new ConfigOption(StringTable.GetString2(1267838994), (OptionKind)0, (DataType)6);
    public static readonly ConfigOption Option207 = new ConfigOption(StringTable.GetString2(1267838989), (OptionKind)0, (DataType)6);
    public static readonly ConfigOption Option208 = new ConfigOption(StringTable.GetString2(1267839480), (OptionKind)0, (DataType)6);
    public static readonly ConfigOption Option209 = new ConfigOption(StringTable.GetString2(1267839466), (OptionKind)0, (DataType)6);
    public static readonly ConfigOption Option210 = new ConfigOption(StringTable.GetString2(1267839460), (OptionKind)0, (DataType)6);
    public static readonly ConfigOption Option211 = new ConfigOption(StringTable.GetString2(1267839446), (OptionKind)0, (DataType)6);
    public static readonly ConfigOption Option212 = new ConfigOption(StringTable.GetString2(1267839424), (OptionKind)0, (DataType)6);
    public static readonly ConfigOption Option213 = new ConfigOption(StringTable.GetString2(1267839410), (OptionKind)0, (DataType)6);
    public static readonly ConfigOption Option214 = new ConfigOption(StringTable.GetString2(1267839404), (OptionKind)4, (DataType)6);
    public static readonly ConfigOption Option215 = new ConfigOption(StringTable.GetString2(1267839390), (OptionKind)4, (DataType)6);
    public static readonly ConfigOption Option216 = new ConfigOption(StringTable.GetString2(1267839368), (OptionKind)4, (DataType)6);
    public static readonly ConfigOption Option217 = new ConfigOption(StringTable.GetString2(1267839354), (OptionKind)4, (DataType)6);
    public static readonly ConfigOption Option218 = new ConfigOption(StringTable.GetString2(1267839348), (OptionKind)4, (DataType)6);
    public static readonly ConfigOption Option219 = new ConfigOption(StringTable.GetString2(1267839333), (OptionKind)4, (DataType)6);
    public static readonly ConfigOption Option220 = new ConfigOption(StringTable.GetString2(1267839318), (OptionKind)4, (DataType)6);
    public static readonly ConfigOption Option221 = new ConfigOption(StringTable.GetString2(1267839303), (OptionKind)4, (DataType)6);
    public static readonly ConfigOption Option222 = new ConfigOption(StringTable.GetString2(1267839280), (OptionKind)4, (DataType)6);
    public static readonly ConfigOption Option223 = new ConfigOption(StringTable.GetString2(1267839269), (OptionKind)4, (DataType)6);
    public static readonly ConfigOption Option224 = new ConfigOption(StringTable.GetString2(1267839241), (OptionKind)4, (DataType)6);
    public static readonly ConfigOption Option225 = new ConfigOption(StringTable.GetString2(1267839743), (OptionKind)4, (DataType)6);
    public static readonly ConfigOption Option226 = new ConfigOption(StringTable.GetString2(1267839714), (OptionKind)0, (DataType)6);
    public static readonly ConfigOption Option227 = new ConfigOption(StringTable.GetString2(1267839696), (OptionKind)0, (DataType)6, 0);
    public static readonly ConfigOption Option228 = new ConfigOption(StringTable.GetString2(1267839683), (OptionKind)0, (DataType)6, 1);
    public static readonly ConfigOption Option229 = new ConfigOption(StringTable.GetString2(1267839678), (OptionKind)0, (DataType)6, 2);
    public static readonly ConfigOption Option230 = new ConfigOption(StringTable.GetString2(1267839658), (OptionKind)4, (DataType)6);
    public static readonly ConfigOption Option231 = new ConfigOption(StringTable.GetString2(1267839654), (OptionKind)4, (DataType)6);
    public static readonly ConfigOption Option232 = new ConfigOption(StringTable.GetString2(1267839639), (OptionKind)0, (DataType)6, 0);
    public static readonly ConfigOption Option233 = new ConfigOption(StringTable.GetString2(1267839618), (OptionKind)0, (DataType)6, 1);
    public static readonly ConfigOption Option234 = new ConfigOption(StringTable.GetString2(1267839613), (OptionKind)0, (DataType)6, 2);
    public static readonly ConfigOption Option235 = new ConfigOption(StringTable.GetString2(1267839592), (OptionKind)0, (DataType)6, 3);
    public static readonly ConfigOption Option236 = new ConfigOption(StringTable.GetString2(1267839579), (OptionKind)0, (DataType)6, 4);
    public static readonly ConfigOption Option237 = new ConfigOption(StringTable.GetString2(1267839574), (OptionKind)4, (DataType)6);
    public static readonly ConfigOption Option238 = new ConfigOption(StringTable.GetString2(1267839554), (OptionKind)4, (DataType)6);
    public static readonly ConfigOption Option239 = new ConfigOption(StringTable.GetString2(1267839539), (OptionKind)0, (DataType)6, 0);
    public static readonly ConfigOption Option240 = new ConfigOption(StringTable.GetString2(1267839534), (OptionKind)0, (DataType)6, 1);
    public static readonly ConfigOption Option241 = new ConfigOption(StringTable.GetString2(1267839513), (OptionKind)0, (DataType)6, 2);
    public static readonly ConfigOption Option242 = new ConfigOption(StringTable.GetString2(1267839499), (OptionKind)0, (DataType)6, 3);
    public static readonly ConfigOption Option243 = new ConfigOption(StringTable.GetString2(1267839493), (OptionKind)0, (DataType)6, 4);
    public static readonly ConfigOption Option244 = new ConfigOption(StringTable.GetString2(1267839990), (OptionKind)0, (DataType)6, 5);
    public static readonly ConfigOption Option245 = new ConfigOption(StringTable.GetString2(1267839969), (OptionKind)0, (DataType)6, 0);
    public static readonly ConfigOption Option246 = new ConfigOption(StringTable.GetString2(1267839964), (OptionKind)0, (DataType)6, 1);
    public static readonly ConfigOption Option247 = new ConfigOption(StringTable.GetString2(1267839950), (OptionKind)0, (DataType)6, 2);
    /// <summary>
    /// Category 7 runs to Option280. It holds kind 4 entries first, then kind 0 entries containing
    /// two default runs, 0 to 2 and 0 to 4, then kind 4 entries again.
    /// </summary>
    public static readonly ConfigOption Option248 = new ConfigOption(StringTable.GetString2(1267839930), (OptionKind)4, (DataType)7);
    public static readonly ConfigOption Option249 = new ConfigOption(StringTable.GetString2(1267839926), (OptionKind)4, (DataType)7);
    public static readonly ConfigOption Option250 = new ConfigOption(StringTable.GetString2(1267839904), (OptionKind)4, (DataType)7);
    public static readonly ConfigOption Option251 = new ConfigOption(StringTable.GetString2(1267839895), (OptionKind)4, (DataType)7);
    public static readonly ConfigOption Option252 = new ConfigOption(StringTable.GetString2(1267839873), (OptionKind)4, (DataType)7);
    public static readonly ConfigOption Option253 = new ConfigOption(StringTable.GetString2(1267839856), (OptionKind)4, (DataType)7);
    public static readonly ConfigOption Option254 = new ConfigOption(StringTable.GetString2(1267839842), (OptionKind)4, (DataType)7);
    public static readonly ConfigOption Option255 = new ConfigOption(StringTable.GetString2(1267839825), (OptionKind)0, (DataType)7);
    public static readonly ConfigOption Option256 = new ConfigOption(StringTable.GetString2(1267839821), (OptionKind)0, (DataType)7);
    public static readonly ConfigOption Option257 = new ConfigOption(StringTable.GetString2(1267839801), (OptionKind)0, (DataType)7);
    public static readonly ConfigOption Option258 = new ConfigOption(StringTable.GetString2(1267839796), (OptionKind)0, (DataType)7);
    public static readonly ConfigOption Option259 = new ConfigOption(StringTable.GetString2(1267839783), (OptionKind)0, (DataType)7);
    public static readonly ConfigOption Option260 = new ConfigOption(StringTable.GetString2(1267839762), (OptionKind)0, (DataType)7);
    /// <summary>
    /// The defaults 0 to 2 here, and 0 to 4 from Option264, restart without any order value.
    /// </summary>
    public static readonly ConfigOption Option261 = new ConfigOption(StringTable.GetString2(1267839757), (OptionKind)0, (DataType)7, 0);
    public static readonly ConfigOption Option262 = new ConfigOption(StringTable.GetString2(1267842301), (OptionKind)0, (DataType)7, 1);
    public static readonly ConfigOption Option263 = new ConfigOption(StringTable.GetString2(1267842285), (OptionKind)0, (DataType)7, 2);
    public static readonly ConfigOption Option264 = new ConfigOption(StringTable.GetString2(1267842269), (OptionKind)0, (DataType)7, 0);
    public static readonly ConfigOption Option265 = new ConfigOption(StringTable.GetString2(1267842254), (OptionKind)0, (DataType)7, 1);
    public static readonly ConfigOption Option266 = new ConfigOption(StringTable.GetString2(1267842239), (OptionKind)0, (DataType)7, 2);
    public static readonly ConfigOption Option267 = new ConfigOption(StringTable.GetString2(1267842216), (OptionKind)0, (DataType)7, 3);
    public static readonly ConfigOption Option268 = new ConfigOption(StringTable.GetString2(1267842200), (OptionKind)0, (DataType)7, 4);
    public static readonly ConfigOption Option269 = new ConfigOption(StringTable.GetString2(1267842184), (OptionKind)0, (DataType)7);
    public static readonly ConfigOption Option270 = new ConfigOption(StringTable.GetString2(1267842170), (OptionKind)0, (DataType)7);
    public static readonly ConfigOption Option271 = new ConfigOption(StringTable.GetString2(1267842164), (OptionKind)0, (DataType)7);
    public static readonly ConfigOption Option272 = new ConfigOption(StringTable.GetString2(1267842150), (OptionKind)0, (DataType)7);
    public static readonly ConfigOption Option273 = new ConfigOption(StringTable.GetString2(1267842128), (OptionKind)4, (DataType)7);
    public static readonly ConfigOption Option274 = new ConfigOption(StringTable.GetString2(1267842115), (OptionKind)4, (DataType)7);
    public static readonly ConfigOption Option275 = new ConfigOption(StringTable.GetString2(1267842110), (OptionKind)4, (DataType)7);
    public static readonly ConfigOption Option276 = new ConfigOption(StringTable.GetString2(1267842089), (OptionKind)4, (DataType)7);
    public static readonly ConfigOption Option277 = new ConfigOption(StringTable.GetString2(1267842084), (OptionKind)4, (DataType)7);
    public static readonly ConfigOption Option278 = new ConfigOption(StringTable.GetString2(1267842070), (OptionKind)4, (DataType)7);
    public static readonly ConfigOption Option279 = new ConfigOption(StringTable.GetString2(1267842048), (OptionKind)4, (DataType)7);
    public static readonly ConfigOption Option280 = new ConfigOption(StringTable.GetString2(1267842546), (OptionKind)4, (DataType)7);
    /// <summary>
    /// Category 8 runs to Option301. Option281 and Option282 are kind 1. Option281 is also
    /// reachable as qle and as ShapeGroup, and Option282 as Shape.
    /// </summary>
    public static readonly ConfigOption Option281 = new ConfigOption(StringTable.GetString2(1267842540), (OptionKind)1, (DataType)8);
    public static readonly ConfigOption Option282 = new ConfigOption(StringTable.GetString2(1267842527), (OptionKind)1, (DataType)8);
    /// <summary>
    /// Option283 to Option287 are kind 4 at default 0. A value of 0 is dropped for them, so writing
    /// 0 needs writeName true to appear.
    /// </summary>
    public static readonly ConfigOption Option283 = new ConfigOption(StringTable.GetString2(1267842517), (OptionKind)4, (DataType)8);
    public static readonly ConfigOption Option284 = new ConfigOption(StringTable.GetString2(1267842503), (OptionKind)4, (DataType)8);
    public static readonly ConfigOption Option285 = new ConfigOption(StringTable.GetString2(1267842482), (OptionKind)4, (DataType)8);
    public static readonly ConfigOption Option286 = new ConfigOption(StringTable.GetString2(1267842466), (OptionKind)4, (DataType)8);
    public static readonly ConfigOption Option287 = new ConfigOption(StringTable.GetString2(1267842451), (OptionKind)4, (DataType)8);
    /// <summary>
    /// Two parallel triples, Option288 to Option290 and Option292 to Option294, both have the
    /// defaults 1, 0, 2, and each triple is followed by a kind 0 entry with default 0. Kind 0
    /// output is the bare token, so these defaults matter only to GetDefaultValue callers.
    /// </summary>
    public static readonly ConfigOption Option288 = new ConfigOption(StringTable.GetString2(1267842440), (OptionKind)0, (DataType)8, 1);
    public static readonly ConfigOption Option289 = new ConfigOption(StringTable.GetString2(1267842424), (OptionKind)0, (DataType)8, 0);
    public static readonly ConfigOption Option290 = new ConfigOption(StringTable.GetString2(1267842414), (OptionKind)0, (DataType)8, 2);
    public static readonly ConfigOption Option291 = new ConfigOption(StringTable.GetString2(1267842396), (OptionKind)0, (DataType)8);
    public static readonly ConfigOption Option292 = new ConfigOption(StringTable.GetString2(1267842370), (OptionKind)0, (DataType)8, 1);
    public static readonly ConfigOption Option293 = new ConfigOption(StringTable.GetString2(1267842354), (OptionKind)0, (DataType)8, 0);
    public static readonly ConfigOption Option294 = new ConfigOption(StringTable.GetString2(1267842336), (OptionKind)0, (DataType)8, 2);
    public static readonly ConfigOption Option295 = new ConfigOption(StringTable.GetString2(1267842320), (OptionKind)0, (DataType)8);
    public static readonly ConfigOption Option296 = new ConfigOption(StringTable.GetString2(1267842310), (OptionKind)4, (DataType)8);
    /// <summary>
    /// Option297 to Option301 are kind 1. Each writes its token, and the value follows only when
    /// writeName is true. Option298 is shared by qlv and ShapeInstructions.
    /// </summary>
    public static readonly ConfigOption Option297 = new ConfigOption(StringTable.GetString2(1267842802), (OptionKind)1, (DataType)8);
    public static readonly ConfigOption Option298 = new ConfigOption(StringTable.GetString2(1267842797), (OptionKind)1, (DataType)8);
    public static readonly ConfigOption Option299 = new ConfigOption(StringTable.GetString2(1267823913), (OptionKind)1, (DataType)8);
    public static readonly ConfigOption Option300 = new ConfigOption(StringTable.GetString2(1267842783), (OptionKind)1, (DataType)8);
    public static readonly ConfigOption Option301 = new ConfigOption(StringTable.GetString2(1267842774), (OptionKind)1, (DataType)8);
    /// <summary>
    /// Category 9 has four kind 1 entries, then kind 0 entries with defaults 1 to 4.
    /// </summary>
    public static readonly ConfigOption Option302 = new ConfigOption(StringTable.GetString2(1267842765), (OptionKind)1, (DataType)9);
    public static readonly ConfigOption Option303 = new ConfigOption(StringTable.GetString2(1267842745), (OptionKind)1, (DataType)9);
    public static readonly ConfigOption Option304 = new ConfigOption(StringTable.GetString2(1267842731), (OptionKind)1, (DataType)9);
    public static readonly ConfigOption Option305 = new ConfigOption(StringTable.GetString2(1267842715), (OptionKind)1, (DataType)9);
    public static readonly ConfigOption Option306 = new ConfigOption(StringTable.GetString2(1267842709), (OptionKind)0, (DataType)9, 1);
    public static readonly ConfigOption Option307 = new ConfigOption(StringTable.GetString2(1267842694), (OptionKind)0, (DataType)9, 2);
    public static readonly ConfigOption Option308 = new ConfigOption(StringTable.GetString2(1267842672), (OptionKind)0, (DataType)9, 3);
    public static readonly ConfigOption Option309 = new ConfigOption(StringTable.GetString2(1267842658), (OptionKind)0, (DataType)9, 4);
    /// <summary>
    /// Category 10 runs to Option331. It holds three kind 1 entries, a kind 0 run with defaults 0
    /// to 3, then kind 4 entries.
    /// </summary>
    public static readonly ConfigOption Option310 = new ConfigOption(StringTable.GetString2(1267825462), (OptionKind)1, (DataType)10);
    public static readonly ConfigOption Option311 = new ConfigOption(StringTable.GetString2(1267842652), (OptionKind)1, (DataType)10);
    public static readonly ConfigOption Option312 = new ConfigOption(StringTable.GetString2(1267842638), (OptionKind)1, (DataType)10);
    public static readonly ConfigOption Option313 = new ConfigOption(StringTable.GetString2(1267842616), (OptionKind)0, (DataType)10, 0);
    public static readonly ConfigOption Option314 = new ConfigOption(StringTable.GetString2(1267842602), (OptionKind)0, (DataType)10, 1);
    public static readonly ConfigOption Option315 = new ConfigOption(StringTable.GetString2(1267842596), (OptionKind)0, (DataType)10, 2);
    public static readonly ConfigOption Option316 = new ConfigOption(StringTable.GetString2(1267842581), (OptionKind)0, (DataType)10, 3);
    public static readonly ConfigOption Option317 = new ConfigOption(StringTable.GetString2(1267842567), (OptionKind)4, (DataType)10);
    /// <summary>
    /// Default 1 on a kind 4 entry: AppendTo(raw, 1) writes nothing and AppendTo(raw, 2) writes the
    /// token and 2.
    /// </summary>
    public static readonly ConfigOption Option318 = new ConfigOption(StringTable.GetString2(1267843062), (OptionKind)4, (DataType)10, 1);
    public static readonly ConfigOption Option319 = new ConfigOption(StringTable.GetString2(1267843046), (OptionKind)4, (DataType)10);
    public static readonly ConfigOption Option320 = new ConfigOption(StringTable.GetString2(1267843031), (OptionKind)4, (DataType)10);
    public static readonly ConfigOption Option321 = new ConfigOption(StringTable.GetString2(1267843009), (OptionKind)4, (DataType)10);
    public static readonly ConfigOption Option322 = new ConfigOption(StringTable.GetString2(1267843006), (OptionKind)4, (DataType)10);
    public static readonly ConfigOption Option323 = new ConfigOption(StringTable.GetString2(1267842987), (OptionKind)4, (DataType)10);
    public static readonly ConfigOption Option324 = new ConfigOption(StringTable.GetString2(1267842980), (OptionKind)4, (DataType)10);
    /// <summary>
    /// Two kind 4 entries defaulting to 100. A value of 100 is dropped for them unless writeName is
    /// true.
    /// </summary>
    public static readonly ConfigOption Option325 = new ConfigOption(StringTable.GetString2(1267842965), (OptionKind)4, (DataType)10, 100);
    public static readonly ConfigOption Option326 = new ConfigOption(StringTable.GetString2(1267842949), (OptionKind)4, (DataType)10, 100);
    public static readonly ConfigOption Option327 = new ConfigOption(StringTable.GetString2(1267842933), (OptionKind)4, (DataType)10);
    public static readonly ConfigOption Option328 = new ConfigOption(StringTable.GetString2(1267842918), (OptionKind)4, (DataType)10);
    public static readonly ConfigOption Option329 = new ConfigOption(StringTable.GetString2(1267842903), (OptionKind)4, (DataType)10);
    public static readonly ConfigOption Option330 = new ConfigOption(StringTable.GetString2(1267842880), (OptionKind)4, (DataType)10);
    public static readonly ConfigOption Option331 = new ConfigOption(StringTable.GetString2(1267842865), (OptionKind)4, (DataType)10);
    /// <summary>
    /// Category 12 starts with kind 1 entries whose defaults run 0 to 7. The kind 1 branch of
    /// AppendTo never compares against defaultValue, so these numbers reach only GetDefaultValue
    /// callers. When writeName is true, the number written is the par_index passed in, not the
    /// default.
    /// </summary>
    public static readonly ConfigOption Option332 = new ConfigOption(StringTable.GetString2(1267826457), (OptionKind)1, (DataType)12, 0);
    public static readonly ConfigOption Option333 = new ConfigOption(StringTable.GetString2(1267826483), (OptionKind)1, (DataType)12, 1);
    public static readonly ConfigOption Option334 = new ConfigOption(StringTable.GetString2(1267842863), (OptionKind)1, (DataType)12, 2);
    public static readonly ConfigOption Option335 = new ConfigOption(StringTable.GetString2(1267842841), (OptionKind)1, (DataType)12, 3);
    public static readonly ConfigOption Option336 = new ConfigOption(StringTable.GetString2(1267842827), (OptionKind)1, (DataType)12, 4);
    public static readonly ConfigOption Option337 = new ConfigOption(StringTable.GetString2(1267842821), (OptionKind)1, (DataType)12, 5);
    public static readonly ConfigOption Option338 = new ConfigOption(StringTable.GetString2(1267841271), (OptionKind)1, (DataType)12, 6);
    public static readonly ConfigOption Option339 = new ConfigOption(StringTable.GetString2(1267841249), (OptionKind)1, (DataType)12, 7);
    public static readonly ConfigOption Option340 = new ConfigOption(StringTable.GetString2(1267841235), (OptionKind)0, (DataType)12, 1);
    /// <summary>
    /// Option341 keeps default 0, while the next two use 720. For those two, AppendTo(raw, 720)
    /// writes nothing and AppendTo(raw, 1440) writes the token followed by 1440.
    /// </summary>
    public static readonly ConfigOption Option341 = new ConfigOption(StringTable.GetString2(1267841231), (OptionKind)4, (DataType)12);
    public static readonly ConfigOption Option342 = new ConfigOption(StringTable.GetString2(1267841222), (OptionKind)4, (DataType)12, 720);
    public static readonly ConfigOption Option343 = new ConfigOption(StringTable.GetString2(1267841200), (OptionKind)4, (DataType)12, 720);
    /// <summary>
    /// These explicit 0 defaults on kind 4 entries equal the constructor's own kind-4 default, so
    /// the calls behave exactly as the three-argument overload would.
    /// </summary>
    public static readonly ConfigOption Option344 = new ConfigOption(StringTable.GetString2(1267841186), (OptionKind)4, (DataType)12, 0);
    public static readonly ConfigOption Option345 = new ConfigOption(StringTable.GetString2(1267841181), (OptionKind)4, (DataType)12, 0);
    public static readonly ConfigOption Option346 = new ConfigOption(StringTable.GetString2(1267841160), (OptionKind)4, (DataType)12, 0);
    public static readonly ConfigOption Option347 = new ConfigOption(StringTable.GetString2(1267841145), (OptionKind)4, (DataType)12, 0);
    public static readonly ConfigOption Option348 = new ConfigOption(StringTable.GetString2(1267841130), (OptionKind)4, (DataType)12, 0);
    public static readonly ConfigOption Option349 = new ConfigOption(StringTable.GetString2(1267841115), (OptionKind)4, (DataType)12, 0);
    /// <summary>
    /// A kind 0 run with defaults 0 to 4, aliased below as RowAlignDefault to RowAlignJustified.
    /// </summary>
    public static readonly ConfigOption Option350 = new ConfigOption(StringTable.GetString2(1267841108), (OptionKind)0, (DataType)12, 0);
    public static readonly ConfigOption Option351 = new ConfigOption(StringTable.GetString2(1267841094), (OptionKind)0, (DataType)12, 1);
    public static readonly ConfigOption Option352 = new ConfigOption(StringTable.GetString2(1267841073), (OptionKind)0, (DataType)12, 2);
    public static readonly ConfigOption Option353 = new ConfigOption(StringTable.GetString2(1267841059), (OptionKind)0, (DataType)12, 3);
    public static readonly ConfigOption Option354 = new ConfigOption(StringTable.GetString2(1267841053), (OptionKind)0, (DataType)12, 4);
    /// <summary>
    /// Kind 4 with default 1, so a value of 1 is omitted on output.
    /// </summary>
    public static readonly ConfigOption Option355 = new ConfigOption(StringTable.GetString2(1267826678), (OptionKind)4, (DataType)12, 1);
    public static readonly ConfigOption Option356 = new ConfigOption(StringTable.GetString2(1267841032), (OptionKind)4, (DataType)12, 720);
    public static readonly ConfigOption Option357 = new ConfigOption(StringTable.GetString2(1267841028), (OptionKind)0, (DataType)12, 1);
    public static readonly ConfigOption Option358 = new ConfigOption(StringTable.GetString2(1267841515), (OptionKind)4, (DataType)12);
    /// <summary>
    /// Option359 and Option360 are category 11 although they are declared among category 12
    /// entries. GetCategory reports 11 for them, so grouping by category separates them from their
    /// neighbours.
    /// </summary>
    public static readonly ConfigOption Option359 = new ConfigOption(StringTable.GetString2(1267841511), (OptionKind)4, (DataType)11);
    public static readonly ConfigOption Option360 = new ConfigOption(StringTable.GetString2(1267841491), (OptionKind)4, (DataType)11);
    public static readonly ConfigOption Option361 = new ConfigOption(StringTable.GetString2(1267841480), (OptionKind)0, (DataType)12, 1);
    public static readonly ConfigOption Option362 = new ConfigOption(StringTable.GetString2(1267841464), (OptionKind)0, (DataType)12, 1);
    public static readonly ConfigOption Option363 = new ConfigOption(StringTable.GetString2(1267841450), (OptionKind)4, (DataType)12, 1);
    public static readonly ConfigOption Option364 = new ConfigOption(StringTable.GetString2(1267841434), (OptionKind)0, (DataType)12);
    public static readonly ConfigOption Option365 = new ConfigOption(StringTable.GetString2(1267841428), (OptionKind)0, (DataType)12);
    /// <summary>
    /// Another pair at 720. Two kind 4 entries at 0 and a kind 0 run with defaults 0 to 2 follow.
    /// </summary>
    public static readonly ConfigOption Option366 = new ConfigOption(StringTable.GetString2(1267841403), (OptionKind)4, (DataType)12, 720);
    public static readonly ConfigOption Option367 = new ConfigOption(StringTable.GetString2(1267841392), (OptionKind)4, (DataType)12, 720);
    public static readonly ConfigOption Option368 = new ConfigOption(StringTable.GetString2(1267841389), (OptionKind)4, (DataType)12, 0);
    public static readonly ConfigOption Option369 = new ConfigOption(StringTable.GetString2(1267841372), (OptionKind)4, (DataType)12, 0);
    public static readonly ConfigOption Option370 = new ConfigOption(StringTable.GetString2(1267841345), (OptionKind)0, (DataType)12, 0);
    public static readonly ConfigOption Option371 = new ConfigOption(StringTable.GetString2(1267841333), (OptionKind)0, (DataType)12, 1);
    public static readonly ConfigOption Option372 = new ConfigOption(StringTable.GetString2(1267841305), (OptionKind)0, (DataType)12, 2);
    public static readonly ConfigOption Option373 = new ConfigOption(StringTable.GetString2(1267841294), (OptionKind)0, (DataType)12);
    /// <summary>
    /// Category 13 runs to Option392. Option374 is kind 1, then come kind 4 entries, most with
    /// large explicit defaults. Each is omitted when the written value equals its default, so
    /// AppendTo(raw, 12240) on Option375 appends nothing, while 12000 appends the token and 12000.
    /// </summary>
    public static readonly ConfigOption Option374 = new ConfigOption(StringTable.GetString2(1267944757), (OptionKind)1, (DataType)13);
    public static readonly ConfigOption Option375 = new ConfigOption(StringTable.GetString2(1267841776), (OptionKind)4, (DataType)13, 12240);
    public static readonly ConfigOption Option376 = new ConfigOption(StringTable.GetString2(1267841763), (OptionKind)4, (DataType)13, 15840);
    public static readonly ConfigOption Option377 = new ConfigOption(StringTable.GetString2(1267841758), (OptionKind)4, (DataType)13, 1800);
    public static readonly ConfigOption Option378 = new ConfigOption(StringTable.GetString2(1267841738), (OptionKind)4, (DataType)13, 1800);
    public static readonly ConfigOption Option379 = new ConfigOption(StringTable.GetString2(1267841734), (OptionKind)4, (DataType)13, 1440);
    public static readonly ConfigOption Option380 = new ConfigOption(StringTable.GetString2(1267841714), (OptionKind)4, (DataType)13, 1440);
    public static readonly ConfigOption Option381 = new ConfigOption(StringTable.GetString2(1267841710), (OptionKind)4, (DataType)13, 0);
    public static readonly ConfigOption Option382 = new ConfigOption(StringTable.GetString2(1267841694), (OptionKind)4, (DataType)13, 0);
    public static readonly ConfigOption Option383 = new ConfigOption(StringTable.GetString2(1267841679), (OptionKind)0, (DataType)13);
    public static readonly ConfigOption Option384 = new ConfigOption(StringTable.GetString2(1267841663), (OptionKind)0, (DataType)13);
    /// <summary>
    /// Order 1 reappears here in category 13, with defaults 0 to 3. Order values are reused across
    /// categories, so an order only identifies a group together with GetCategory.
    /// </summary>
    public static readonly ConfigOption Option385 = new ConfigOption(StringTable.GetString2(1267841641), (OptionKind)0, 1, (DataType)13, 0);
    public static readonly ConfigOption Option386 = new ConfigOption(StringTable.GetString2(1267841638), (OptionKind)0, 1, (DataType)13, 1);
    public static readonly ConfigOption Option387 = new ConfigOption(StringTable.GetString2(1267767972), (OptionKind)0, 1, (DataType)13, 2);
    public static readonly ConfigOption Option388 = new ConfigOption(StringTable.GetString2(1267841628), (OptionKind)0, 1, (DataType)13, 3);
    public static readonly ConfigOption Option389 = new ConfigOption(StringTable.GetString2(1267841610), (OptionKind)4, (DataType)13);
    public static readonly ConfigOption Option390 = new ConfigOption(StringTable.GetString2(1267763198), (OptionKind)0, (DataType)13);
    public static readonly ConfigOption Option391 = new ConfigOption(StringTable.GetString2(1267841604), (OptionKind)0, (DataType)13);
    public static readonly ConfigOption Option392 = new ConfigOption(StringTable.GetString2(1267841589), (OptionKind)0, (DataType)13);
    /// <summary>
    /// Kind 2 entries in categories 14 and 15. Kind 2 falls through to the default branch of
    /// AppendTo, so these always write a bare token with no number, whatever value is passed.
    /// </summary>
    public static readonly ConfigOption Option393 = new ConfigOption(StringTable.GetString2(1267841573), (OptionKind)2, (DataType)14);
    public static readonly ConfigOption Option394 = new ConfigOption(StringTable.GetString2(1267762807), (OptionKind)2, (DataType)14);
    public static readonly ConfigOption Option395 = new ConfigOption(StringTable.GetString2(1267761518), (OptionKind)2, (DataType)14);
    public static readonly ConfigOption Option396 = new ConfigOption(StringTable.GetString2(1267841565), (OptionKind)2, (DataType)15);
    public static readonly ConfigOption Option397 = new ConfigOption(StringTable.GetString2(1267841547), (OptionKind)2, (DataType)15);
    public static readonly ConfigOption Option398 = new ConfigOption(StringTable.GetString2(1267841540), (OptionKind)2, (DataType)15);
    public static readonly ConfigOption Option399 = new ConfigOption(StringTable.GetString2(1267942612), (OptionKind)2, (DataType)15);
    public static readonly ConfigOption Option400 = new ConfigOption(StringTable.GetString2(1267942582), (OptionKind)2, (DataType)15);
    public static readonly ConfigOption Option401 = new ConfigOption(StringTable.GetString2(1267762926), (OptionKind)2, (DataType)15);
    public static readonly ConfigOption Option402 = new ConfigOption(StringTable.GetString2(1267948299), (OptionKind)2, (DataType)15);
    public static readonly ConfigOption Option403 = new ConfigOption(StringTable.GetString2(1267857038), (OptionKind)2, (DataType)15);
    /// <summary>
    /// Category 17 holds two kind 1 entries, one kind 4 entry, a kind 0 run with defaults 0 to 7,
    /// and two kind 0 entries at default 0.
    /// </summary>
    public static readonly ConfigOption Option404 = new ConfigOption(StringTable.GetString2(1267842038), (OptionKind)1, (DataType)17);
    public static readonly ConfigOption Option405 = new ConfigOption(StringTable.GetString2(1267842016), (OptionKind)1, (DataType)17);
    public static readonly ConfigOption Option406 = new ConfigOption(StringTable.GetString2(1267842002), (OptionKind)4, (DataType)17);
    public static readonly ConfigOption Option407 = new ConfigOption(StringTable.GetString2(1267850578), (OptionKind)0, (DataType)17, 0);
    public static readonly ConfigOption Option408 = new ConfigOption(StringTable.GetString2(1267841987), (OptionKind)0, (DataType)17, 1);
    public static readonly ConfigOption Option409 = new ConfigOption(StringTable.GetString2(1267850305), (OptionKind)0, (DataType)17, 2);
    public static readonly ConfigOption Option410 = new ConfigOption(StringTable.GetString2(1267841982), (OptionKind)0, (DataType)17, 3);
    public static readonly ConfigOption Option411 = new ConfigOption(StringTable.GetString2(1267841960), (OptionKind)0, (DataType)17, 4);
    public static readonly ConfigOption Option412 = new ConfigOption(StringTable.GetString2(1267841946), (OptionKind)0, (DataType)17, 5);
    public static readonly ConfigOption Option413 = new ConfigOption(StringTable.GetString2(1267841941), (OptionKind)0, (DataType)17, 6);
    public static readonly ConfigOption Option414 = new ConfigOption(StringTable.GetString2(1267841921), (OptionKind)0, (DataType)17, 7);
    public static readonly ConfigOption Option415 = new ConfigOption(StringTable.GetString2(1267841917), (OptionKind)0, (DataType)17);
    public static readonly ConfigOption Option416 = new ConfigOption(StringTable.GetString2(1267841897), (OptionKind)0, (DataType)17);
    /// <summary>
    /// Category 18 holds one kind 1 entry and three kind 4 entries at default 0, aliased as Red,
    /// Green and Blue. For those three, a value of 0 is written only when writeName is true.
    /// </summary>
    public static readonly ConfigOption Option417 = new ConfigOption(StringTable.GetString2(1267841880), (OptionKind)1, (DataType)18);
    public static readonly ConfigOption Option418 = new ConfigOption(StringTable.GetString2(1267769071), (OptionKind)4, (DataType)18);
    public static readonly ConfigOption Option419 = new ConfigOption(StringTable.GetString2(1267768577), (OptionKind)4, (DataType)18);
    public static readonly ConfigOption Option420 = new ConfigOption(StringTable.GetString2(1267768607), (OptionKind)4, (DataType)18);
    /// <summary>
    /// Category 19 mixes kind 1, kind 0 and kind 4 entries.
    /// </summary>
    public static readonly ConfigOption Option421 = new ConfigOption(StringTable.GetString2(1267850928), (OptionKind)1, (DataType)19);
    public static readonly ConfigOption Option422 = new ConfigOption(StringTable.GetString2(1267841865), (OptionKind)1, (DataType)19);
    public static readonly ConfigOption Option423 = new ConfigOption(StringTable.GetString2(1267841851), (OptionKind)0, (DataType)19);
    public static readonly ConfigOption Option424 = new ConfigOption(StringTable.GetString2(1267841847), (OptionKind)0, (DataType)19);
    public static readonly ConfigOption Option425 = new ConfigOption(StringTable.GetString2(1267851641), (OptionKind)0, (DataType)19);
    public static readonly ConfigOption Option426 = new ConfigOption(StringTable.GetString2(1267841836), (OptionKind)4, (DataType)19);
    public static readonly ConfigOption Option427 = new ConfigOption(StringTable.GetString2(1267841819), (OptionKind)4, (DataType)19);
    public static readonly ConfigOption Option428 = new ConfigOption(StringTable.GetString2(1267841803), (OptionKind)0, (DataType)19);
    /// <summary>
    /// Two non-zero kind 4 defaults: Option429 drops 222 and Option430 drops -1. For Option430, a
    /// value of 0 is written as the token followed by 0, while -1 is left out unless writeName is
    /// true. StringBuilder.Append(int) writes negatives with a leading minus.
    /// </summary>
    public static readonly ConfigOption Option429 = new ConfigOption(StringTable.GetString2(1267841796), (OptionKind)4, (DataType)19, 222);
    public static readonly ConfigOption Option430 = new ConfigOption(StringTable.GetString2(1267836149), (OptionKind)4, (DataType)19, -1);
    /// <summary>
    /// Two category 0 kind 1 entries. Category 0 appears again at Option543 to Option546.
    /// </summary>
    public static readonly ConfigOption Option431 = new ConfigOption(StringTable.GetString2(1267836129), (OptionKind)1, (DataType)0);
    public static readonly ConfigOption Option432 = new ConfigOption(StringTable.GetString2(1267836124), (OptionKind)1, (DataType)0);
    /// <summary>
    /// Category 20 runs to Option501 and is the largest group in the table.
    /// </summary>
    public static readonly ConfigOption Option433 = new ConfigOption(StringTable.GetString2(1267836109), (OptionKind)1, (DataType)20);
    /// <summary>
    /// Option434 to Option471 carry the defaults 1 to 38 in declaration order. All but Option457
    /// also carry order 2; Option457 is built with the overload that takes no order, so GetOrder
    /// reports 0 for it.
    /// </summary>
    public static readonly ConfigOption Option434 = new ConfigOption(StringTable.GetString2(1267836100), (OptionKind)0, 2, (DataType)20, 1);
    public static readonly ConfigOption Option435 = new ConfigOption(StringTable.GetString2(1267836087), (OptionKind)0, 2, (DataType)20, 2);
    public static readonly ConfigOption Option436 = new ConfigOption(StringTable.GetString2(1267836067), (OptionKind)0, 2, (DataType)20, 3);
    public static readonly ConfigOption Option437 = new ConfigOption(StringTable.GetString2(1267836061), (OptionKind)0, 2, (DataType)20, 4);
    public static readonly ConfigOption Option438 = new ConfigOption(StringTable.GetString2(1267836040), (OptionKind)0, 2, (DataType)20, 5);
    public static readonly ConfigOption Option439 = new ConfigOption(StringTable.GetString2(1267836026), (OptionKind)0, 2, (DataType)20, 6);
    public static readonly ConfigOption Option440 = new ConfigOption(StringTable.GetString2(1267836021), (OptionKind)0, 2, (DataType)20, 7);
    public static readonly ConfigOption Option441 = new ConfigOption(StringTable.GetString2(1267836001), (OptionKind)0, 2, (DataType)20, 8);
    public static readonly ConfigOption Option442 = new ConfigOption(StringTable.GetString2(1267835996), (OptionKind)0, 2, (DataType)20, 9);
    public static readonly ConfigOption Option443 = new ConfigOption(StringTable.GetString2(1267835982), (OptionKind)0, 2, (DataType)20, 10);
    public static readonly ConfigOption Option444 = new ConfigOption(StringTable.GetString2(1267835967), (OptionKind)0, 2, (DataType)20, 11);
    public static readonly ConfigOption Option445 = new ConfigOption(StringTable.GetString2(1267835947), (OptionKind)0, 2, (DataType)20, 12);
    public static readonly ConfigOption Option446 = new ConfigOption(StringTable.GetString2(1267835942), (OptionKind)0, 2, (DataType)20, 13);
    public static readonly ConfigOption Option447 = new ConfigOption(StringTable.GetString2(1267835920), (OptionKind)0, 2, (DataType)20, 14);
    public static readonly ConfigOption Option448 = new ConfigOption(StringTable.GetString2(1267835905), (OptionKind)0, 2, (DataType)20, 15);
    public static readonly ConfigOption Option449 = new ConfigOption(StringTable.GetString2(1267836401), (OptionKind)0, 2, (DataType)20, 16);
    public static readonly ConfigOption Option450 = new ConfigOption(StringTable.GetString2(1267836396), (OptionKind)0, 2, (DataType)20, 17);
    public static readonly ConfigOption Option451 = new ConfigOption(StringTable.GetString2(1267836382), (OptionKind)0, 2, (DataType)20, 18);
    public static readonly ConfigOption Option452 = new ConfigOption(StringTable.GetString2(1267836367), (OptionKind)0, 2, (DataType)20, 19);
    public static readonly ConfigOption Option453 = new ConfigOption(StringTable.GetString2(1267836344), (OptionKind)0, 2, (DataType)20, 20);
    public static readonly ConfigOption Option454 = new ConfigOption(StringTable.GetString2(1267836329), (OptionKind)0, 2, (DataType)20, 21);
    public static readonly ConfigOption Option455 = new ConfigOption(StringTable.GetString2(1267836314), (OptionKind)0, 2, (DataType)20, 22);
    public static readonly ConfigOption Option456 = new ConfigOption(StringTable.GetString2(1267836309), (OptionKind)0, 2, (DataType)20, 23);
    public static readonly ConfigOption Option457 = new ConfigOption(StringTable.GetString2(1267836294), (OptionKind)0, (DataType)20, 24);
    public static readonly ConfigOption Option458 = new ConfigOption(StringTable.GetString2(1267836272), (OptionKind)0, 2, (DataType)20, 25);
    public static readonly ConfigOption Option459 = new ConfigOption(StringTable.GetString2(1267836257), (OptionKind)0, 2, (DataType)20, 26);
    public static readonly ConfigOption Option460 = new ConfigOption(StringTable.GetString2(1267836242), (OptionKind)0, 2, (DataType)20, 27);
    public static readonly ConfigOption Option461 = new ConfigOption(StringTable.GetString2(1267836227), (OptionKind)0, 2, (DataType)20, 28);
    public static readonly ConfigOption Option462 = new ConfigOption(StringTable.GetString2(1267836221), (OptionKind)0, 2, (DataType)20, 29);
    public static readonly ConfigOption Option463 = new ConfigOption(StringTable.GetString2(1267836206), (OptionKind)0, 2, (DataType)20, 30);
    public static readonly ConfigOption Option464 = new ConfigOption(StringTable.GetString2(1267836191), (OptionKind)0, 2, (DataType)20, 31);
    public static readonly ConfigOption Option465 = new ConfigOption(StringTable.GetString2(1267836175), (OptionKind)0, 2, (DataType)20, 32);
    public static readonly ConfigOption Option466 = new ConfigOption(StringTable.GetString2(1267836670), (OptionKind)0, 2, (DataType)20, 33);
    public static readonly ConfigOption Option467 = new ConfigOption(StringTable.GetString2(1267836655), (OptionKind)0, 2, (DataType)20, 34);
    public static readonly ConfigOption Option468 = new ConfigOption(StringTable.GetString2(1267836634), (OptionKind)0, 2, (DataType)20, 35);
    public static readonly ConfigOption Option469 = new ConfigOption(StringTable.GetString2(1267836619), (OptionKind)0, 2, (DataType)20, 36);
    public static readonly ConfigOption Option470 = new ConfigOption(StringTable.GetString2(1267836612), (OptionKind)0, 2, (DataType)20, 37);
    public static readonly ConfigOption Option471 = new ConfigOption(StringTable.GetString2(1267836596), (OptionKind)0, 2, (DataType)20, 38);
    /// <summary>
    /// A kind 3 pair with the base default of 1. AppendTo writes the bare token for a non-zero
    /// value and the token plus 0 for zero.
    /// </summary>
    public static readonly ConfigOption Option472 = new ConfigOption(StringTable.GetString2(1267836580), (OptionKind)3, (DataType)20);
    public static readonly ConfigOption Option473 = new ConfigOption(StringTable.GetString2(1267836562), (OptionKind)3, (DataType)20);
    public static readonly ConfigOption Option474 = new ConfigOption(StringTable.GetString2(1267836557), (OptionKind)4, (DataType)20);
    public static readonly ConfigOption Option475 = new ConfigOption(StringTable.GetString2(1267836538), (OptionKind)4, (DataType)20);
    /// <summary>
    /// Kind 4 with default 24: AppendTo(raw, 24) appends nothing, and AppendTo(raw, 20) appends the
    /// token and 20.
    /// </summary>
    public static readonly ConfigOption Option476 = new ConfigOption(StringTable.GetString2(1267836528), (OptionKind)4, (DataType)20, 24);
    public static readonly ConfigOption Option477 = new ConfigOption(StringTable.GetString2(1267836525), (OptionKind)3, (DataType)20);
    public static readonly ConfigOption Option478 = new ConfigOption(StringTable.GetString2(1267836507), (OptionKind)3, (DataType)20);
    public static readonly ConfigOption Option479 = new ConfigOption(StringTable.GetString2(1267836501), (OptionKind)3, (DataType)20);
    /// <summary>
    /// Order group 3 in category 20, with the same defaults 1, 2, 6 and 16 as Option068 to
    /// Option072, followed by a kind 0 member.
    /// </summary>
    public static readonly ConfigOption Option480 = new ConfigOption(StringTable.GetString2(1267836486), (OptionKind)3, 3, (DataType)20, 1);
    public static readonly ConfigOption Option481 = new ConfigOption(StringTable.GetString2(1267836467), (OptionKind)3, 3, (DataType)20, 2);
    public static readonly ConfigOption Option482 = new ConfigOption(StringTable.GetString2(1267836463), (OptionKind)3, 3, (DataType)20, 6);
    public static readonly ConfigOption Option483 = new ConfigOption(StringTable.GetString2(1267836442), (OptionKind)3, 3, (DataType)20, 16);
    public static readonly ConfigOption Option484 = new ConfigOption(StringTable.GetString2(1267836438), (OptionKind)0, 3, (DataType)20);
    public static readonly ConfigOption Option485 = new ConfigOption(StringTable.GetString2(1267836423), (OptionKind)0, (DataType)20);
    public static readonly ConfigOption Option486 = new ConfigOption(StringTable.GetString2(1267836919), (OptionKind)0, (DataType)20);
    public static readonly ConfigOption Option487 = new ConfigOption(StringTable.GetString2(1267836896), (OptionKind)4, (DataType)20);
    public static readonly ConfigOption Option488 = new ConfigOption(StringTable.GetString2(1267836881), (OptionKind)4, (DataType)20);
    public static readonly ConfigOption Option489 = new ConfigOption(StringTable.GetString2(1267836878), (OptionKind)0, (DataType)20);
    public static readonly ConfigOption Option490 = new ConfigOption(StringTable.GetString2(1267836857), (OptionKind)4, (DataType)20);
    public static readonly ConfigOption Option491 = new ConfigOption(StringTable.GetString2(1267836843), (OptionKind)0, (DataType)20);
    public static readonly ConfigOption Option492 = new ConfigOption(StringTable.GetString2(1267836838), (OptionKind)0, (DataType)20);
    /// <summary>
    /// Order group 4: defaults 0, 2, 1 in declaration order.
    /// </summary>
    public static readonly ConfigOption Option493 = new ConfigOption(StringTable.GetString2(1267836822), (OptionKind)0, 4, (DataType)20, 0);
    public static readonly ConfigOption Option494 = new ConfigOption(StringTable.GetString2(1267836803), (OptionKind)0, 4, (DataType)20, 2);
    public static readonly ConfigOption Option495 = new ConfigOption(StringTable.GetString2(1267836792), (OptionKind)0, 4, (DataType)20, 1);
    public static readonly ConfigOption Option496 = new ConfigOption(StringTable.GetString2(1267836789), (OptionKind)4, (DataType)20);
    /// <summary>
    /// Order group 5 starts at default 10 rather than 0 or 1.
    /// </summary>
    public static readonly ConfigOption Option497 = new ConfigOption(StringTable.GetString2(1267836769), (OptionKind)0, 5, (DataType)20, 10);
    public static readonly ConfigOption Option498 = new ConfigOption(StringTable.GetString2(1267836753), (OptionKind)0, 5, (DataType)20, 11);
    public static readonly ConfigOption Option499 = new ConfigOption(StringTable.GetString2(1267836738), (OptionKind)0, (DataType)20);
    /// <summary>
    /// A kind 1 pair closing category 20.
    /// </summary>
    public static readonly ConfigOption Option500 = new ConfigOption(StringTable.GetString2(1267836722), (OptionKind)1, (DataType)20);
    public static readonly ConfigOption Option501 = new ConfigOption(StringTable.GetString2(1267836717), (OptionKind)1, (DataType)20);
    /// <summary>
    /// Category 21 runs to Option538 and mixes kind 1, kind 4 and kind 0 entries. None has an
    /// explicit default, so its kind 4 members drop a value of 0.
    /// </summary>
    public static readonly ConfigOption Option502 = new ConfigOption(StringTable.GetString2(1267836696), (OptionKind)1, (DataType)21);
    public static readonly ConfigOption Option503 = new ConfigOption(StringTable.GetString2(1267836681), (OptionKind)1, (DataType)21);
    public static readonly ConfigOption Option504 = new ConfigOption(StringTable.GetString2(1267835129), (OptionKind)1, (DataType)21);
    public static readonly ConfigOption Option505 = new ConfigOption(StringTable.GetString2(1267835119), (OptionKind)1, (DataType)21);
    public static readonly ConfigOption Option506 = new ConfigOption(StringTable.GetString2(1267835108), (OptionKind)4, (DataType)21);
    public static readonly ConfigOption Option507 = new ConfigOption(StringTable.GetString2(1267835087), (OptionKind)0, (DataType)21);
    public static readonly ConfigOption Option508 = new ConfigOption(StringTable.GetString2(1267835070), (OptionKind)0, (DataType)21);
    public static readonly ConfigOption Option509 = new ConfigOption(StringTable.GetString2(1267835053), (OptionKind)4, (DataType)21);
    public static readonly ConfigOption Option510 = new ConfigOption(StringTable.GetString2(1267835031), (OptionKind)4, (DataType)21);
    public static readonly ConfigOption Option511 = new ConfigOption(StringTable.GetString2(1267835010), (OptionKind)1, (DataType)21);
    public static readonly ConfigOption Option512 = new ConfigOption(StringTable.GetString2(1267834995), (OptionKind)4, (DataType)21);
    public static readonly ConfigOption Option513 = new ConfigOption(StringTable.GetString2(1267834977), (OptionKind)1, (DataType)21);
    public static readonly ConfigOption Option514 = new ConfigOption(StringTable.GetString2(1267834965), (OptionKind)1, (DataType)21);
    public static readonly ConfigOption Option515 = new ConfigOption(StringTable.GetString2(1267834949), (OptionKind)4, (DataType)21);
    public static readonly ConfigOption Option516 = new ConfigOption(StringTable.GetString2(1267834934), (OptionKind)4, (DataType)21);
    public static readonly ConfigOption Option517 = new ConfigOption(StringTable.GetString2(1267834918), (OptionKind)4, (DataType)21);
    public static readonly ConfigOption Option518 = new ConfigOption(StringTable.GetString2(1267834896), (OptionKind)4, (DataType)21);
    public static readonly ConfigOption Option519 = new ConfigOption(StringTable.GetString2(1267834881), (OptionKind)4, (DataType)21);
    public static readonly ConfigOption Option520 = new ConfigOption(StringTable.GetString2(1267835383), (OptionKind)4, (DataType)21);
    public static readonly ConfigOption Option521 = new ConfigOption(StringTable.GetString2(1267835364), (OptionKind)0, (DataType)21);
    public static readonly ConfigOption Option522 = new ConfigOption(StringTable.GetString2(1267835337), (OptionKind)4, (DataType)21);
    public static readonly ConfigOption Option523 = new ConfigOption(StringTable.GetString2(1267835322), (OptionKind)4, (DataType)21);
    public static readonly ConfigOption Option524 = new ConfigOption(StringTable.GetString2(1267835306), (OptionKind)4, (DataType)21);
    public static readonly ConfigOption Option525 = new ConfigOption(StringTable.GetString2(1267835293), (OptionKind)4, (DataType)21);
    public static readonly ConfigOption Option526 = new ConfigOption(StringTable.GetString2(1267835276), (OptionKind)4, (DataType)21);
    public static readonly ConfigOption Option527 = new ConfigOption(StringTable.GetString2(1267835250), (OptionKind)1, (DataType)21);
    public static readonly ConfigOption Option528 = new ConfigOption(StringTable.GetString2(1267835234), (OptionKind)4, (DataType)21);
    public static readonly ConfigOption Option529 = new ConfigOption(StringTable.GetString2(1267835220), (OptionKind)1, (DataType)21);
    public static readonly ConfigOption Option530 = new ConfigOption(StringTable.GetString2(1267835193), (OptionKind)4, (DataType)21);
    public static readonly ConfigOption Option531 = new ConfigOption(StringTable.GetString2(1267835176), (OptionKind)4, (DataType)21);
    public static readonly ConfigOption Option532 = new ConfigOption(StringTable.GetString2(1267835155), (OptionKind)0, (DataType)21);
    public static readonly ConfigOption Option533 = new ConfigOption(StringTable.GetString2(1267835139), (OptionKind)1, (DataType)21);
    public static readonly ConfigOption Option534 = new ConfigOption(StringTable.GetString2(1267835627), (OptionKind)1, (DataType)21);
    public static readonly ConfigOption Option535 = new ConfigOption(StringTable.GetString2(1267835608), (OptionKind)4, (DataType)21);
    public static readonly ConfigOption Option536 = new ConfigOption(StringTable.GetString2(1267835584), (OptionKind)1, (DataType)21);
    public static readonly ConfigOption Option537 = new ConfigOption(StringTable.GetString2(1267835569), (OptionKind)4, (DataType)21);
    public static readonly ConfigOption Option538 = new ConfigOption(StringTable.GetString2(1267835544), (OptionKind)0, (DataType)21);
    /// <summary>
    /// Category 22 holds two kind 1 entries and two kind 4 entries.
    /// </summary>
    public static readonly ConfigOption Option539 = new ConfigOption(StringTable.GetString2(1267835526), (OptionKind)1, (DataType)22);
    public static readonly ConfigOption Option540 = new ConfigOption(StringTable.GetString2(1267835510), (OptionKind)1, (DataType)22);
    public static readonly ConfigOption Option541 = new ConfigOption(StringTable.GetString2(1267835488), (OptionKind)4, (DataType)22);
    public static readonly ConfigOption Option542 = new ConfigOption(StringTable.GetString2(1267835473), (OptionKind)4, (DataType)22);
    /// <summary>
    /// Four more category 0 kind 1 entries.
    /// </summary>
    public static readonly ConfigOption Option543 = new ConfigOption(StringTable.GetString2(1267835458), (OptionKind)1, (DataType)0);
    public static readonly ConfigOption Option544 = new ConfigOption(StringTable.GetString2(1267835447), (OptionKind)1, (DataType)0);
    public static readonly ConfigOption Option545 = new ConfigOption(StringTable.GetString2(1267835436), (OptionKind)1, (DataType)0);
    public static readonly ConfigOption Option546 = new ConfigOption(StringTable.GetString2(1267835420), (OptionKind)1, (DataType)0);
    /// <summary>
    /// The category 23 pair. ToString returns only the name for this category, so these two are the
    /// only entries written without the string-table prefix.
    /// </summary>
    public static readonly ConfigOption Option547 = new ConfigOption(StringTable.GetString2(1267850848), (OptionKind)2, (DataType)23);
    public static readonly ConfigOption Option548 = new ConfigOption(StringTable.GetString2(1267915277), (OptionKind)2, (DataType)23);
    /// <summary>
    /// Category 16 kind 2 entries with explicit defaults. Because they are kind 2, AppendTo writes
    /// only the token, so the defaults are visible solely through GetDefaultValue.
    /// </summary>
    public static readonly ConfigOption Option549 = new ConfigOption(StringTable.GetString2(1267763167), (OptionKind)2, (DataType)16, 183);
    public static readonly ConfigOption Option550 = new ConfigOption(StringTable.GetString2(1267835395), (OptionKind)2, (DataType)16, 150);
    public static readonly ConfigOption Option551 = new ConfigOption(StringTable.GetString2(1267835902), (OptionKind)2, (DataType)16, 151);
    public static readonly ConfigOption Option552 = new ConfigOption(StringTable.GetString2(1267835881), (OptionKind)2, (DataType)16, 145);
    public static readonly ConfigOption Option553 = new ConfigOption(StringTable.GetString2(1267835876), (OptionKind)2, (DataType)16, 146);
    public static readonly ConfigOption Option554 = new ConfigOption(StringTable.GetString2(1267835863), (OptionKind)2, (DataType)16, 147);
    public static readonly ConfigOption Option555 = new ConfigOption(StringTable.GetString2(1267835847), (OptionKind)2, (DataType)16, 148);
    // The entries above under the names their callers use. The obfuscated names step with the
    // entries in declaration order (qan is the fourth). The readable names were matched to the
    // entries by group, value kind and default, since the entries' own names are hidden.
    internal static readonly ConfigOption qan = Option004;
    /// <summary>
    /// Every field from here down is an internal second name for an entry declared above. C# runs
    /// static initializers in textual order, so an alias must stay below its target; moved above
    /// it, the alias would read null. Being internal, the aliases are skipped by the Public flag in
    /// the static constructor and never enter Registry.
    /// </summary>
    internal static readonly ConfigOption qao = Option005;
    internal static readonly ConfigOption qap = Option006;
    internal static readonly ConfigOption qaq = Option007;
    internal static readonly ConfigOption qar = Option008;
    internal static readonly ConfigOption qas = Option009;
    internal static readonly ConfigOption qat = Option010;
    internal static readonly ConfigOption qau = Option011;
    internal static readonly ConfigOption qav = Option012;
    internal static readonly ConfigOption qaw = Option013;
    internal static readonly ConfigOption qax = Option014;
    internal static readonly ConfigOption qay = Option015;
    internal static readonly ConfigOption qaz = Option016;
    internal static readonly ConfigOption qba = Option017;
    internal static readonly ConfigOption qbb = Option018;
    internal static readonly ConfigOption qbc = Option019;
    internal static readonly ConfigOption qbd = Option020;
    internal static readonly ConfigOption qbe = Option021;
    internal static readonly ConfigOption qbf = Option022;
    internal static readonly ConfigOption qbg = Option023;
    internal static readonly ConfigOption qbh = Option024;
    internal static readonly ConfigOption qbj = Option026;
    internal static readonly ConfigOption qbk = Option027;
    internal static readonly ConfigOption qbl = Option028;
    internal static readonly ConfigOption qbm = Option029;
    internal static readonly ConfigOption qbn = Option030;
    internal static readonly ConfigOption qbo = Option031;
    internal static readonly ConfigOption qbp = Option032;
    internal static readonly ConfigOption qbq = Option033;
    internal static readonly ConfigOption qbr = Option034;
    internal static readonly ConfigOption qbs = Option035;
    internal static readonly ConfigOption qbt = Option036;
    internal static readonly ConfigOption qbu = Option037;
    internal static readonly ConfigOption qbv = Option038;
    internal static readonly ConfigOption qbw = Option039;
    internal static readonly ConfigOption qbx = Option040;
    internal static readonly ConfigOption qby = Option041;
    internal static readonly ConfigOption qbz = Option042;
    internal static readonly ConfigOption qca = Option043;
    internal static readonly ConfigOption qcb = Option044;
    internal static readonly ConfigOption qcc = Option045;
    internal static readonly ConfigOption qcd = Option046;
    internal static readonly ConfigOption qce = Option047;
    internal static readonly ConfigOption qcf = Option048;
    internal static readonly ConfigOption qcg = Option049;
    internal static readonly ConfigOption qch = Option050;
    internal static readonly ConfigOption qci = Option051;
    internal static readonly ConfigOption qcj = Option052;
    internal static readonly ConfigOption qck = Option053;
    internal static readonly ConfigOption qcl = Option054;
    internal static readonly ConfigOption qcm = Option055;
    internal static readonly ConfigOption qcn = Option056;
    internal static readonly ConfigOption qco = Option057;
    internal static readonly ConfigOption qcp = Option058;
    internal static readonly ConfigOption qcq = Option059;
    internal static readonly ConfigOption qcr = Option060;
    internal static readonly ConfigOption qcs = Option061;
    internal static readonly ConfigOption qct = Option062;
    internal static readonly ConfigOption qcw = Option065;
    internal static readonly ConfigOption qcx = Option066;
    internal static readonly ConfigOption qcy = Option067;
    /// <summary>
    /// qdc points at Option071, the kind 0 member of order group 3 in category 2.
    /// </summary>
    internal static readonly ConfigOption qdc = Option071;
    /// <summary>
    /// From here the aliases cover Option193 to Option247 in category 6, then Option248 in category
    /// 7.
    /// </summary>
    internal static readonly ConfigOption qhu = Option193;
    internal static readonly ConfigOption qhv = Option194;
    internal static readonly ConfigOption qhx = Option196;
    internal static readonly ConfigOption qhy = Option197;
    internal static readonly ConfigOption qhz = Option198;
    internal static readonly ConfigOption qia = Option199;
    internal static readonly ConfigOption qib = Option200;
    internal static readonly ConfigOption qic = Option201;
    internal static readonly ConfigOption qid = Option202;
    internal static readonly ConfigOption qie = Option203;
    internal static readonly ConfigOption qif = Option204;
    internal static readonly ConfigOption qig = Option205;
    internal static readonly ConfigOption qih = Option206;
    internal static readonly ConfigOption qii = Option207;
    internal static readonly ConfigOption qij = Option208;
    internal static readonly ConfigOption qik = Option209;
    internal static readonly ConfigOption qil = Option210;
    internal static readonly ConfigOption qim = Option211;
    internal static readonly ConfigOption qin = Option212;
    internal static readonly ConfigOption qio = Option213;
    internal static readonly ConfigOption qip = Option214;
    internal static readonly ConfigOption qiq = Option215;
    internal static readonly ConfigOption qir = Option216;
    internal static readonly ConfigOption qis = Option217;
    internal static readonly ConfigOption qit = Option218;
    internal static readonly ConfigOption qiu = Option219;
    internal static readonly ConfigOption qiv = Option220;
    internal static readonly ConfigOption qiw = Option221;
    internal static readonly ConfigOption qix = Option222;
    internal static readonly ConfigOption qiy = Option223;
    internal static readonly ConfigOption qiz = Option224;
    internal static readonly ConfigOption qja = Option225;
    internal static readonly ConfigOption qjb = Option226;
    internal static readonly ConfigOption qjc = Option227;
    internal static readonly ConfigOption qjd = Option228;
    internal static readonly ConfigOption qje = Option229;
    internal static readonly ConfigOption qjf = Option230;
    internal static readonly ConfigOption qjg = Option231;
    internal static readonly ConfigOption qjh = Option232;
    internal static readonly ConfigOption qji = Option233;
    internal static readonly ConfigOption qjj = Option234;
    internal static readonly ConfigOption qjk = Option235;
    internal static readonly ConfigOption qjl = Option236;
    internal static readonly ConfigOption qjm = Option237;
    internal static readonly ConfigOption qjn = Option238;
    internal static readonly ConfigOption qjo = Option239;
    internal static readonly ConfigOption qjp = Option240;
    internal static readonly ConfigOption qjq = Option241;
    internal static readonly ConfigOption qjr = Option242;
    internal static readonly ConfigOption qjs = Option243;
    internal static readonly ConfigOption qjt = Option244;
    internal static readonly ConfigOption qju = Option245;
    internal static readonly ConfigOption qjv = Option246;
    internal static readonly ConfigOption qjw = Option247;
    internal static readonly ConfigOption qjx = Option248;
    /// <summary>
    /// qle and ShapeGroup hold the same instance, Option281, and qlv and ShapeInstructions share
    /// Option298.
    /// </summary>
    internal static readonly ConfigOption qle = Option281;
    internal static readonly ConfigOption qlv = Option298;
    /// <summary>
    /// qpm, Ignorable and Destination all refer to Option393. qvk, GroupStart and OpenGroup refer
    /// to Option547, and qvl, GroupEnd and CloseGroup to Option548. Comparing any two names in the
    /// same set by reference gives true.
    /// </summary>
    internal static readonly ConfigOption qpm = Option393;
    internal static readonly ConfigOption qtr = Option502;
    internal static readonly ConfigOption qvk = Option547;
    internal static readonly ConfigOption qvl = Option548;
    // The document header.
    internal static readonly ConfigOption Rtf = Option001;
    /// <summary>
    /// InfoCharset is kind 4 with default 0.
    /// </summary>
    internal static readonly ConfigOption InfoCharset = Option002;
    /// <summary>
    /// InfoUnicodeSkip is Option003, whose default is 1. Writing 1 appends nothing, so only other
    /// values reach the output unless writeName is true.
    /// </summary>
    internal static readonly ConfigOption InfoUnicodeSkip = Option003;
    /// <summary>
    /// InfoFont and qan are the same instance, as are InfoLanguage and qao.
    /// </summary>
    internal static readonly ConfigOption InfoFont = Option004;
    internal static readonly ConfigOption InfoLanguage = Option005;
    // Character words.
    internal static readonly ConfigOption Unicode = Option025;
    /// <summary>
    /// The Prefix aliases mix kinds. PrefixFont, PrefixFontSize and PrefixColor are kind 4 and drop
    /// a value of 0. PrefixBold, PrefixItalic, PrefixOutline, PrefixStrikethrough and PrefixAllCaps
    /// are kind 3: they write the token alone for a non-zero value and the token plus 0 for zero.
    /// </summary>
    internal static readonly ConfigOption PrefixFont = Option015;
    internal static readonly ConfigOption PrefixFontSize = Option016;
    internal static readonly ConfigOption PrefixColor = Option018;
    internal static readonly ConfigOption PrefixBold = Option008;
    internal static readonly ConfigOption PrefixItalic = Option019;
    internal static readonly ConfigOption PrefixOutline = Option021;
    internal static readonly ConfigOption PrefixStrikethrough = Option022;
    internal static readonly ConfigOption PrefixAllCaps = Option064;
    /// <summary>
    /// The underline aliases point into order group 1, at defaults 1, 3, 4 and 9. Kind 3 output
    /// does not use those defaults.
    /// </summary>
    internal static readonly ConfigOption PrefixUnderlineSingle = Option026;
    internal static readonly ConfigOption PrefixUnderlineDouble = Option028;
    internal static readonly ConfigOption PrefixUnderlineDotted = Option029;
    internal static readonly ConfigOption PrefixUnderlineWave = Option034;
    // Cell borders (the table group's cell word pairs).
    internal static readonly ConfigOption EffectStart = Option302;
    internal static readonly ConfigOption EffectEnd = Option303;
    // Pictures.
    internal static readonly ConfigOption Picture = Option310;
    internal static readonly ConfigOption BlipUid = Option312;
    internal static readonly ConfigOption Bin = Option317;
    // Shapes.
    internal static readonly ConfigOption ShapeGroup = Option281;
    internal static readonly ConfigOption Shape = Option282;
    /// <summary>
    /// ShapeLeft to ShapeFlags are the five kind 4 entries at default 0, and ShapeWrap, Option296,
    /// is a sixth.
    /// </summary>
    internal static readonly ConfigOption ShapeLeft = Option283;
    internal static readonly ConfigOption ShapeTop = Option284;
    internal static readonly ConfigOption ShapeRight = Option285;
    internal static readonly ConfigOption ShapeBottom = Option286;
    internal static readonly ConfigOption ShapeFlags = Option287;
    /// <summary>
    /// The Horizontal and Vertical aliases are kind 0, so each writes a bare token. Their defaults
    /// of 1, 0, 2 and 0 are not part of the output.
    /// </summary>
    internal static readonly ConfigOption HorizontalPage = Option288;
    internal static readonly ConfigOption HorizontalMargin = Option289;
    internal static readonly ConfigOption HorizontalColumn = Option290;
    internal static readonly ConfigOption HorizontalIgnore = Option291;
    internal static readonly ConfigOption VerticalPage = Option292;
    internal static readonly ConfigOption VerticalMargin = Option293;
    internal static readonly ConfigOption VerticalParagraph = Option294;
    internal static readonly ConfigOption VerticalIgnore = Option295;
    internal static readonly ConfigOption ShapeWrap = Option296;
    /// <summary>
    /// ShapeText through PropertyValue are kind 1.
    /// </summary>
    internal static readonly ConfigOption ShapeText = Option297;
    internal static readonly ConfigOption ShapeInstructions = Option298;
    internal static readonly ConfigOption ShapeProperty = Option299;
    internal static readonly ConfigOption PropertyName = Option300;
    internal static readonly ConfigOption PropertyValue = Option301;
    // Section: page borders, whose default is their BorderSide.
    internal static readonly ConfigOption BorderTop = Option332;
    internal static readonly ConfigOption BorderLeft = Option333;
    internal static readonly ConfigOption BorderBottom = Option334;
    internal static readonly ConfigOption BorderRight = Option335;
    internal static readonly ConfigOption BorderBox = Option336;
    internal static readonly ConfigOption BorderBetween = Option337;
    internal static readonly ConfigOption BorderBar = Option338;
    internal static readonly ConfigOption BorderOuter = Option339;
    // Section layout (TableRow).
    internal static readonly ConfigOption RowDefaults = Option340;
    /// <summary>
    /// RowWidth and RowHeight drop 720, and RowSpacing, RowCellPadding and RowCellSpacing share
    /// that default.
    /// </summary>
    internal static readonly ConfigOption RowWidth = Option342;
    internal static readonly ConfigOption RowHeight = Option343;
    /// <summary>
    /// The padding and margin aliases are kind 4 at default 0.
    /// </summary>
    internal static readonly ConfigOption RowLeftPadding = Option344;
    internal static readonly ConfigOption RowRightPadding = Option345;
    internal static readonly ConfigOption RowTopPadding = Option346;
    internal static readonly ConfigOption RowBottomPadding = Option347;
    internal static readonly ConfigOption RowLeftMargin = Option348;
    internal static readonly ConfigOption RowRightMargin = Option349;
    /// <summary>
    /// The alignment aliases are kind 0 with defaults 0 to 4, so their output never carries the
    /// number.
    /// </summary>
    internal static readonly ConfigOption RowAlignDefault = Option350;
    internal static readonly ConfigOption RowAlignLeft = Option351;
    internal static readonly ConfigOption RowAlignCenter = Option352;
    internal static readonly ConfigOption RowAlignRight = Option353;
    internal static readonly ConfigOption RowAlignJustified = Option354;
    /// <summary>
    /// RowCellCount drops 1: AppendTo(raw, 1) writes nothing, and AppendTo(raw, 3) writes the token
    /// and 3.
    /// </summary>
    internal static readonly ConfigOption RowCellCount = Option355;
    internal static readonly ConfigOption RowSpacing = Option356;
    internal static readonly ConfigOption RowKeepTogether = Option357;
    /// <summary>
    /// RowCellIndex is kind 4 with default 0.
    /// </summary>
    internal static readonly ConfigOption RowCellIndex = Option358;
    /// <summary>
    /// RowIsHeader and RowRepeat are kind 0 with default 1, and RowLevel is kind 4 with default 1.
    /// </summary>
    internal static readonly ConfigOption RowIsHeader = Option361;
    internal static readonly ConfigOption RowRepeat = Option362;
    internal static readonly ConfigOption RowLevel = Option363;
    /// <summary>
    /// RowExpanded and RowCollapsed are kind 0 with default 0.
    /// </summary>
    internal static readonly ConfigOption RowExpanded = Option364;
    internal static readonly ConfigOption RowCollapsed = Option365;
    internal static readonly ConfigOption RowCellPadding = Option366;
    internal static readonly ConfigOption RowCellSpacing = Option367;
    /// <summary>
    /// RowIndent and RowTolerance are kind 4 at 0. They are followed by three kind 0 border aliases
    /// with defaults 0 to 2, and by RowFixedLayout.
    /// </summary>
    internal static readonly ConfigOption RowIndent = Option368;
    internal static readonly ConfigOption RowTolerance = Option369;
    internal static readonly ConfigOption RowBorderSolid = Option370;
    internal static readonly ConfigOption RowBorderDashed = Option371;
    internal static readonly ConfigOption RowBorderDotted = Option372;
    internal static readonly ConfigOption RowFixedLayout = Option373;
    // Section columns (TableCell).
    internal static readonly ConfigOption CellWidth = Option359;
    internal static readonly ConfigOption CellBoundary = Option360;
    // Marks, breaks and braces.
    internal static readonly ConfigOption Ignorable = Option393;
    internal static readonly ConfigOption Destination = Option393;
    /// <summary>
    /// Tab and PrefixEnd are likewise one object, Option394.
    /// </summary>
    internal static readonly ConfigOption Tab = Option394;
    internal static readonly ConfigOption PrefixEnd = Option394;
    internal static readonly ConfigOption Line = Option395;
    /// <summary>
    /// Paragraph through EmptyParagraph are the eight category 15 kind 2 entries. Each writes a
    /// bare prefixed token.
    /// </summary>
    internal static readonly ConfigOption Paragraph = Option396;
    internal static readonly ConfigOption SectionBreak = Option397;
    internal static readonly ConfigOption PageBreak = Option398;
    internal static readonly ConfigOption Cell = Option399;
    internal static readonly ConfigOption Row = Option400;
    internal static readonly ConfigOption NestedParagraph = Option401;
    internal static readonly ConfigOption NestedEmpty = Option402;
    internal static readonly ConfigOption EmptyParagraph = Option403;
    /// <summary>
    /// GroupStart and OpenGroup share Option547, and GroupEnd and CloseGroup share Option548. Being
    /// category 23, they write the name without the prefix.
    /// </summary>
    internal static readonly ConfigOption GroupStart = Option547;
    internal static readonly ConfigOption OpenGroup = Option547;
    internal static readonly ConfigOption GroupEnd = Option548;
    internal static readonly ConfigOption CloseGroup = Option548;
    // Objects; the four kinds carry their ObjectMode as default.
    internal static readonly ConfigOption Object = Option404;
    internal static readonly ConfigOption ObjectBinary = Option405;
    internal static readonly ConfigOption ObjectData = Option406;
    /// <summary>
    /// These four aliases hold kind 0 entries with defaults 0 to 3.
    /// </summary>
    internal static readonly ConfigOption ObjectEmbed = Option407;
    internal static readonly ConfigOption ObjectLink = Option408;
    internal static readonly ConfigOption ObjectAutoLink = Option409;
    internal static readonly ConfigOption ObjectSubscribe = Option410;
    /// <summary>
    /// ObjectResult is kind 0 at default 0.
    /// </summary>
    internal static readonly ConfigOption ObjectResult = Option415;
    // Color and font tables.
    internal static readonly ConfigOption BackgroundTable = Option417;
    /// <summary>
    /// Red, Green and Blue are kind 4 at default 0.
    /// </summary>
    internal static readonly ConfigOption Red = Option418;
    internal static readonly ConfigOption Green = Option419;
    internal static readonly ConfigOption Blue = Option420;
    /// <summary>
    /// ColorTable and ColorExtension are kind 1 category 19 entries.
    /// </summary>
    internal static readonly ConfigOption ColorTable = Option421;
    internal static readonly ConfigOption ColorExtension = Option422;
    // Paragraph numbering (RtfTextProperties); the numbering styles carry their number as default.
    internal static readonly ConfigOption PrefixGroup = Option431;
    internal static readonly ConfigOption BodyReset = Option432;
    internal static readonly ConfigOption BodyGroup = Option433;
    /// <summary>
    /// Language1 to Language38 map one to one onto Option434 to Option471 and their defaults 1 to
    /// 38, so LanguageN.GetDefaultValue() returns N.
    /// </summary>
    internal static readonly ConfigOption Language1 = Option434;
    internal static readonly ConfigOption Language2 = Option435;
    internal static readonly ConfigOption Language3 = Option436;
    internal static readonly ConfigOption Language4 = Option437;
    internal static readonly ConfigOption Language5 = Option438;
    internal static readonly ConfigOption Language6 = Option439;
    internal static readonly ConfigOption Language7 = Option440;
    internal static readonly ConfigOption Language8 = Option441;
    internal static readonly ConfigOption Language9 = Option442;
    internal static readonly ConfigOption Language10 = Option443;
    internal static readonly ConfigOption Language11 = Option444;
    internal static readonly ConfigOption Language12 = Option445;
    internal static readonly ConfigOption Language13 = Option446;
    internal static readonly ConfigOption Language14 = Option447;
    internal static readonly ConfigOption Language15 = Option448;
    internal static readonly ConfigOption Language16 = Option449;
    internal static readonly ConfigOption Language17 = Option450;
    internal static readonly ConfigOption Language18 = Option451;
    internal static readonly ConfigOption Language19 = Option452;
    internal static readonly ConfigOption Language20 = Option453;
    internal static readonly ConfigOption Language21 = Option454;
    internal static readonly ConfigOption Language22 = Option455;
    internal static readonly ConfigOption Language23 = Option456;
    internal static readonly ConfigOption Language24 = Option457;
    internal static readonly ConfigOption Language25 = Option458;
    internal static readonly ConfigOption Language26 = Option459;
    internal static readonly ConfigOption Language27 = Option460;
    internal static readonly ConfigOption Language28 = Option461;
    internal static readonly ConfigOption Language29 = Option462;
    internal static readonly ConfigOption Language30 = Option463;
    internal static readonly ConfigOption Language31 = Option464;
    internal static readonly ConfigOption Language32 = Option465;
    internal static readonly ConfigOption Language33 = Option466;
    internal static readonly ConfigOption Language34 = Option467;
    internal static readonly ConfigOption Language35 = Option468;
    internal static readonly ConfigOption Language36 = Option469;
    internal static readonly ConfigOption Language37 = Option470;
    internal static readonly ConfigOption Language38 = Option471;
    /// <summary>
    /// Bold and Outline are kind 3. Bold.AppendTo(raw, 0) writes the token and 0,
    /// Bold.AppendTo(raw, 1) writes the token alone, and Bold.AppendTo(raw, 1, true) writes the
    /// token and 1.
    /// </summary>
    internal static readonly ConfigOption Bold = Option472;
    internal static readonly ConfigOption Outline = Option473;
    /// <summary>
    /// Font and Color are kind 4 at default 0, and FontSize is kind 4 at default 24.
    /// </summary>
    internal static readonly ConfigOption Font = Option474;
    internal static readonly ConfigOption Color = Option475;
    internal static readonly ConfigOption FontSize = Option476;
    /// <summary>
    /// Italic, AllCaps and Strikethrough are kind 3 with the base default of 1.
    /// </summary>
    internal static readonly ConfigOption Italic = Option477;
    internal static readonly ConfigOption AllCaps = Option478;
    internal static readonly ConfigOption Strikethrough = Option479;
    /// <summary>
    /// The underline styles are order group 3, with kind 3 defaults 1, 2, 6 and 16. UnderlineNone
    /// is the kind 0 member of that group.
    /// </summary>
    internal static readonly ConfigOption UnderlineSingle = Option480;
    internal static readonly ConfigOption UnderlineDouble = Option481;
    internal static readonly ConfigOption UnderlineDotted = Option482;
    internal static readonly ConfigOption UnderlineWave = Option483;
    internal static readonly ConfigOption UnderlineNone = Option484;
    /// <summary>
    /// IndentReset, Superscript, Subscript, KeepWithNext and KeepTogether are kind 0. Indent,
    /// LeftIndent and RightIndent are kind 4 at default 0.
    /// </summary>
    internal static readonly ConfigOption IndentReset = Option485;
    internal static readonly ConfigOption Superscript = Option486;
    internal static readonly ConfigOption Indent = Option487;
    internal static readonly ConfigOption LeftIndent = Option488;
    internal static readonly ConfigOption Subscript = Option489;
    internal static readonly ConfigOption RightIndent = Option490;
    internal static readonly ConfigOption KeepWithNext = Option491;
    internal static readonly ConfigOption KeepTogether = Option492;
    /// <summary>
    /// BorderDouble and BorderSingle belong to order group 4, with defaults 2 and 1. Option493, the
    /// group member with default 0, has no alias.
    /// </summary>
    internal static readonly ConfigOption BorderDouble = Option494;
    internal static readonly ConfigOption BorderSingle = Option495;
    /// <summary>
    /// Spacing is kind 4 at default 0.
    /// </summary>
    internal static readonly ConfigOption Spacing = Option496;
    /// <summary>
    /// IndentPresetA and IndentPresetB are order group 5, with defaults 10 and 11. NoWrap is kind
    /// 0.
    /// </summary>
    internal static readonly ConfigOption IndentPresetA = Option497;
    internal static readonly ConfigOption IndentPresetB = Option498;
    internal static readonly ConfigOption NoWrap = Option499;
    /// <summary>
    /// PrimaryText and SecondaryText are kind 1.
    /// </summary>
    internal static readonly ConfigOption PrimaryText = Option500;
    internal static readonly ConfigOption SecondaryText = Option501;
    // Styles, fields, footnotes and lists.
    internal static readonly ConfigOption Info = Option503;
    internal static readonly ConfigOption Field = Option504;
    internal static readonly ConfigOption FieldInstruction = Option505;
    internal static readonly ConfigOption FieldResult = Option511;
    internal static readonly ConfigOption Footnote = Option513;
    internal static readonly ConfigOption ListTable = Option514;
    internal static readonly ConfigOption List = Option527;
    internal static readonly ConfigOption ListLevel = Option529;
    internal static readonly ConfigOption LevelText = Option533;
    internal static readonly ConfigOption LevelNumbers = Option534;
    internal static readonly ConfigOption ListName = Option536;
    internal static readonly ConfigOption ListOverrideTable = Option539;
    internal static readonly ConfigOption ListOverride = Option540;
    /// <summary>
    /// The raw token text, at most 32 characters. It is the Registry key and, for every category
    /// except 23, follows the string-table prefix in ToString.
    /// </summary>
    private string name;
    /// <summary>
    /// The value AppendTo omits for kind 4 unless writeName forces it. It is 1 for kind 3 and 0
    /// otherwise, unless a constructor overload sets it.
    /// </summary>
    private int defaultValue;
    /// <summary>
    /// Selects the AppendTo branch: kinds 3, 4 and 1 have their own cases, and any other kind
    /// writes the token alone.
    /// </summary>
    private OptionKind kind;
    /// <summary>
    /// The category passed to each constructor. Category 23 also suppresses the ToString prefix.
    /// </summary>
    private DataType category;
    /// <summary>
    /// The sub-group number within a category. It is 0 for entries built without the order
    /// argument.
    /// </summary>
    private int order;
    /// <summary>
    /// Maps each public entry's raw name, not its ToString text, to the entry. Looking up a
    /// prefixed token therefore misses for every category except 23. The static constructor fills
    /// it once.
    /// </summary>
    public static System.Collections.Generic.Dictionary<string, ConfigOption> Registry;
    /// <summary>
    /// Runs after all static field initializers, so every OptionNNN field already holds its
    /// instance when the loop reads it.
    /// </summary>
    static ConfigOption() {
        int i;
        // DeclaredOnly, Public and Static select the public static fields of this class: the 555
        // OptionNNN entries and Registry itself. The internal aliases are excluded, so each entry
        // is indexed once, under its own name, however many aliases point at it.
        System.Reflection.FieldInfo[] fields = typeof (ConfigOption). GetFields (System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
        // The capacity is the field count, 556, which includes Registry.
        Registry = new System.Collections.Generic.Dictionary<string, ConfigOption> (fields.Length);
        for (i = 0; i < fields.Length; i += 1) {
            System.Reflection.FieldInfo field = fields[i];
            // Registry's own field fails this type test and is skipped.
            if (field.FieldType.Equals (typeof (ConfigOption))) {
                // A null target is what FieldInfo.GetValue takes for a static field.
                ConfigOption pfOperator = (ConfigOption) field.GetValue (null);
                // The indexer overwrites, so if two entries resolve to the same name, the one read
                // later stays. GetFields does not promise a fixed order, so this code does not
                // determine which one that is.
                Registry[pfOperator.name] = pfOperator;
            }
        }
    }
    /// <summary>
    /// The base constructor that every overload chains into.
    /// </summary>
    public ConfigOption(string name, OptionKind kind, DataType category) {
        // Names longer than 32 characters throw, while a 32-character name passes. Every entry is
        // built in a static initializer, so such a throw surfaces as a TypeInitializationException
        // on first use of ConfigOption, and later uses throw it again. A null name fails here at
        // Length.
        if (name.Length > 32) { throw new System.Exception (StringTable.GetString2 (1267835831)); }
        this.name = name;
        this.kind = kind;
        this.category = category;
        this.order = 0;
        // Sets the inherited wtx field for every entry. No overload changes it afterwards.
        base.wtx = (StateFlag) 1;
        // Kind 3 entries start with default 1 and all others with 0. The overloads that take
        // defaultValue overwrite this after it runs.
        this.defaultValue = kind == (OptionKind) 3 ? 1 : 0;
    }
    /// <summary>
    /// Chains to the base constructor and then sets order. defaultValue keeps the kind-based value.
    /// </summary>
    public ConfigOption(string name, OptionKind kind, int order, DataType category) : this (name, kind, category) {
        this.order = order;
    }
    /// <summary>
    /// Runs after the base constructor, so the explicit default replaces the kind-based one, and
    /// order stays 0.
    /// </summary>
    public ConfigOption(string name, OptionKind kind, DataType category, int defaultValue) : this (name, kind, category) {
        this.defaultValue = defaultValue;
    }
    /// <summary>
    /// The chain runs the base constructor, then sets order, then sets defaultValue.
    /// </summary>
    public ConfigOption(string name, OptionKind kind, int order, DataType category, int defaultValue) : this (name, kind, order, category) {
        this.defaultValue = defaultValue;
    }
    /// <summary>
    /// Plain getters. GetValueKind is the one AppendTo switches on.
    /// </summary>
    public DataType GetCategory() { return this.category; }
    public int GetOrder() { return this.order; }
    public int GetDefaultValue() { return this.defaultValue; }
    public OptionKind GetValueKind() { return this.kind; }
    /// <summary>
    /// For Option547 and Option548, the only category 23 entries, this returns the bare name. Every
    /// other entry gets the string-table prefix in front. AppendTo writes this text, never the raw
    /// name alone.
    /// </summary>
    public override string ToString() => (this.category != (DataType) 23) ? StringTable.GetString2 (1267944739) + this.name : this.name;
    /// <summary>
    /// Implements the FormatBase2 hook by writing the same text as AppendTo(raw), that is, value 1
    /// with writeName false. For a kind 4 entry with default 1, this writes nothing.
    /// </summary>
    internal override void WriteTo(CommandSink ohn, System.Text.StringBuilder raw) { this.AppendTo (raw); }
    /// <summary>
    /// Passes value 1 without forcing. Kind 3 then writes the bare token, kind 4 writes the token
    /// and 1 unless its default is 1, and kinds 1, 0 and 2 write the bare token.
    /// </summary>
    internal void AppendTo(System.Text.StringBuilder raw) { this.AppendTo (raw, 1, false); }
    /// <summary>
    /// Writes nothing when writeName is false. When it is true, this behaves as AppendTo(raw).
    /// </summary>
    internal void AppendTo(System.Text.StringBuilder raw, bool writeName) { if (writeName) { this.AppendTo (raw, 1, false); } }
    /// <summary>
    /// Passes the value with writeName false, so kind 4 drops a value equal to its default and kind
    /// 1 writes no number.
    /// </summary>
    internal void AppendTo(System.Text.StringBuilder raw, int par_index) { this.AppendTo (raw, par_index, false); }
    /// <summary>
    /// Maps true to 1 and false to 0 before delegating. For a kind 3 entry, AppendTo(raw, false,
    /// false) writes the token and 0.
    /// </summary>
    internal void AppendTo(System.Text.StringBuilder raw, bool par_index, bool writeName) { this.AppendTo (raw, par_index ? 1 : 0, writeName); }
    /// <summary>
    /// Every other writer ends in this method. The value kind decides whether par_index is written,
    /// and writeName forces output that would otherwise be dropped. The number is appended straight
    /// after the token, with nothing between them.
    /// </summary>
    internal void AppendTo(System.Text.StringBuilder raw, int par_index, bool writeName) {
        switch (this.GetValueKind ()) {
            case (OptionKind) 3:
                raw.Append (ToString ());
                // Zero always writes 0. A non-zero value writes 1 only when writeName is true,
                // never the value itself: par_index 5 with writeName true gives the token and 1,
                // and with writeName false the token alone. Negative values count as non-zero.
                if (par_index == 0) {
                    raw.Append ('0');
                } else if (writeName != false) {
                    raw.Append ('1');
                }
                break;
            case (OptionKind) 4:
                // Writes nothing at all, not even the token, when the value equals the default and
                // writeName is false. For a default of 720, the value 720 gives nothing and 1440
                // gives the token and 1440.
                if (writeName || par_index != this.defaultValue) {
                    raw.Append (ToString ());
                    raw.Append (par_index);
                }
                break;
            // The token always appears, and the number follows only when writeName is true. The
            // default is not consulted.
            case (OptionKind) 1:
                raw.Append (ToString ());
                if (writeName) { raw.Append (par_index); }
                break;
            // Kinds 0 and 2, and any other kind, write the bare token and ignore both par_index
            // and writeName.
            default:
                raw.Append (ToString ());
                break;
        }
    }
}
