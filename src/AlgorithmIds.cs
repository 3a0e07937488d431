/// <summary>
/// Holds a fixed set of shared Expression2 values, each built once from a string that
/// StringTable.GetString2 returns for a numeric id. Callers read the static fields directly.
/// Because the class is abstract and its constructor is protected, it is never used as an instance
/// on its own. Most fields hold their own new object. LookupKey095 through LookupKey098 instead
/// point at earlier fields, so they are the very same objects as those fields.
/// </summary>
internal abstract class AlgorithmIds
{
	/// <summary>
	/// Only a subclass can call this. Every member is static, so an instance carries no state of
	/// its own.
	/// </summary>
	protected AlgorithmIds()
	{
	}

	/// <summary>
	/// Static initializers run once, in declaration order, when the type is first used. Each one
	/// calls StringTable.GetString2. An exception thrown there surfaces as a
	/// TypeInitializationException on first access to any field, and every later access fails the
	/// same way.
	/// </summary>
	public static readonly Expression2 LookupKey001 = new Expression2(StringTable.GetString2(1267987485));
	public static readonly Expression2 LookupKey002 = new Expression2(StringTable.GetString2(1267987962));
	public static readonly Expression2 LookupKey003 = new Expression2(StringTable.GetString2(1267987943));
	public static readonly Expression2 LookupKey004 = new Expression2(StringTable.GetString2(1267987916));
	public static readonly Expression2 LookupKey005 = new Expression2(StringTable.GetString2(1267987881));
	public static readonly Expression2 LookupKey006 = new Expression2(StringTable.GetString2(1267987862));
	public static readonly Expression2 LookupKey007 = new Expression2(StringTable.GetString2(1267987827));
	public static readonly Expression2 LookupKey008 = new Expression2(StringTable.GetString2(1267987800));
	public static readonly Expression2 LookupKey009 = new Expression2(StringTable.GetString2(1267987781));
	public static readonly Expression2 LookupKey010 = new Expression2(StringTable.GetString2(1267987746));
	public static readonly Expression2 LookupKey011 = new Expression2(StringTable.GetString2(1267987726));
	public static readonly Expression2 LookupKey012 = new Expression2(StringTable.GetString2(1267988202));
	public static readonly Expression2 LookupKey013 = new Expression2(StringTable.GetString2(1267988182));
	public static readonly Expression2 LookupKey014 = new Expression2(StringTable.GetString2(1267988146));
	public static readonly Expression2 LookupKey015 = new Expression2(StringTable.GetString2(1267988126));
	public static readonly Expression2 LookupKey016 = new Expression2(StringTable.GetString2(1267988091));
	public static readonly Expression2 LookupKey017 = new Expression2(StringTable.GetString2(1267988064));
	public static readonly Expression2 LookupKey018 = new Expression2(StringTable.GetString2(1267988045));
	public static readonly Expression2 LookupKey019 = new Expression2(StringTable.GetString2(1267988010));
	public static readonly Expression2 LookupKey020 = new Expression2(StringTable.GetString2(1267987991));
	public static readonly Expression2 LookupKey021 = new Expression2(StringTable.GetString2(1267988467));
	public static readonly Expression2 LookupKey022 = new Expression2(StringTable.GetString2(1267988447));
	public static readonly Expression2 LookupKey023 = new Expression2(StringTable.GetString2(1267988411));
	public static readonly Expression2 LookupKey024 = new Expression2(StringTable.GetString2(1267988391));
	public static readonly Expression2 LookupKey025 = new Expression2(StringTable.GetString2(1267988366));
	public static readonly Expression2 LookupKey026 = new Expression2(StringTable.GetString2(1267988341));
	public static readonly Expression2 LookupKey027 = new Expression2(StringTable.GetString2(1267988316));
	public static readonly Expression2 LookupKey028 = new Expression2(StringTable.GetString2(1267988283));
	public static readonly Expression2 LookupKey029 = new Expression2(StringTable.GetString2(1267988258));
	public static readonly Expression2 LookupKey030 = new Expression2(StringTable.GetString2(1267988233));
	public static readonly Expression2 LookupKey031 = new Expression2(StringTable.GetString2(1267986672));
	public static readonly Expression2 LookupKey032 = new Expression2(StringTable.GetString2(1267986655));
	public static readonly Expression2 LookupKey033 = new Expression2(StringTable.GetString2(1267986629));
	public static readonly Expression2 LookupKey034 = new Expression2(StringTable.GetString2(1267986595));
	public static readonly Expression2 LookupKey035 = new Expression2(StringTable.GetString2(1267986568));
	public static readonly Expression2 LookupKey036 = new Expression2(StringTable.GetString2(1267986549));
	public static readonly Expression2 LookupKey037 = new Expression2(StringTable.GetString2(1267986514));
	public static readonly Expression2 LookupKey038 = new Expression2(StringTable.GetString2(1267986495));
	public static readonly Expression2 LookupKey039 = new Expression2(StringTable.GetString2(1267986468));
	public static readonly Expression2 LookupKey040 = new Expression2(StringTable.GetString2(1267986433));
	public static readonly Expression2 LookupKey041 = new Expression2(StringTable.GetString2(1267986926));
	public static readonly Expression2 LookupKey042 = new Expression2(StringTable.GetString2(1267986891));
	public static readonly Expression2 LookupKey043 = new Expression2(StringTable.GetString2(1267986864));
	public static readonly Expression2 LookupKey044 = new Expression2(StringTable.GetString2(1267986845));
	public static readonly Expression2 LookupKey045 = new Expression2(StringTable.GetString2(1267986810));
	public static readonly Expression2 LookupKey046 = new Expression2(StringTable.GetString2(1267986791));
	public static readonly Expression2 LookupKey047 = new Expression2(StringTable.GetString2(1267986764));
	public static readonly Expression2 LookupKey048 = new Expression2(StringTable.GetString2(1267986729));
	public static readonly Expression2 LookupKey049 = new Expression2(StringTable.GetString2(1267986710));
	public static readonly Expression2 LookupKey050 = new Expression2(StringTable.GetString2(1267987186));
	public static readonly Expression2 LookupKey051 = new Expression2(StringTable.GetString2(1267987166));
	public static readonly Expression2 LookupKey052 = new Expression2(StringTable.GetString2(1267987130));
	public static readonly Expression2 LookupKey053 = new Expression2(StringTable.GetString2(1267987110));
	public static readonly Expression2 LookupKey054 = new Expression2(StringTable.GetString2(1267987074));
	/// <summary>
	/// Uses the same table id as LookupKey054. The two therefore hold the same text, but each has
	/// its own Expression2 instance, so a reference comparison tells them apart.
	/// </summary>
	public static readonly Expression2 LookupKey055 = new Expression2(StringTable.GetString2(1267987074));
	public static readonly Expression2 LookupKey056 = new Expression2(StringTable.GetString2(1267987052));
	public static readonly Expression2 LookupKey057 = new Expression2(StringTable.GetString2(1267987022));
	public static readonly Expression2 LookupKey058 = new Expression2(StringTable.GetString2(1267986984));
	public static readonly Expression2 LookupKey059 = new Expression2(StringTable.GetString2(1267986952));
	public static readonly Expression2 LookupKey060 = new Expression2(StringTable.GetString2(1267987434));
	public static readonly Expression2 LookupKey061 = new Expression2(StringTable.GetString2(1267987412));
	public static readonly Expression2 LookupKey062 = new Expression2(StringTable.GetString2(1267987382));
	public static readonly Expression2 LookupKey063 = new Expression2(StringTable.GetString2(1267987350));
	public static readonly Expression2 LookupKey064 = new Expression2(StringTable.GetString2(1267987318));
	public static readonly Expression2 LookupKey065 = new Expression2(StringTable.GetString2(1267987286));
	public static readonly Expression2 LookupKey066 = new Expression2(StringTable.GetString2(1267987254));
	public static readonly Expression2 LookupKey067 = new Expression2(StringTable.GetString2(1267987221));
	public static readonly Expression2 LookupKey068 = new Expression2(StringTable.GetString2(1267989748));
	public static readonly Expression2 LookupKey069 = new Expression2(StringTable.GetString2(1267989716));
	public static readonly Expression2 LookupKey070 = new Expression2(StringTable.GetString2(1267989684));
	public static readonly Expression2 LookupKey071 = new Expression2(StringTable.GetString2(1267989652));
	public static readonly Expression2 LookupKey072 = new Expression2(StringTable.GetString2(1267989620));
	public static readonly Expression2 LookupKey073 = new Expression2(StringTable.GetString2(1267989588));
	public static readonly Expression2 LookupKey074 = new Expression2(StringTable.GetString2(1267989556));
	public static readonly Expression2 LookupKey075 = new Expression2(StringTable.GetString2(1267989524));
	public static readonly Expression2 LookupKey076 = new Expression2(StringTable.GetString2(1267990004));
	public static readonly Expression2 LookupKey077 = new Expression2(StringTable.GetString2(1267989963));
	public static readonly Expression2 LookupKey078 = new Expression2(StringTable.GetString2(1267989930));
	public static readonly Expression2 LookupKey079 = new Expression2(StringTable.GetString2(1267989897));
	public static readonly Expression2 LookupKey080 = new Expression2(StringTable.GetString2(1267989864));
	public static readonly Expression2 LookupKey081 = new Expression2(StringTable.GetString2(1267989832));
	public static readonly Expression2 LookupKey082 = new Expression2(StringTable.GetString2(1267989807));
	public static readonly Expression2 LookupKey083 = new Expression2(StringTable.GetString2(1267989774));
	public static readonly Expression2 LookupKey084 = new Expression2(StringTable.GetString2(1267990253));
	public static readonly Expression2 LookupKey085 = new Expression2(StringTable.GetString2(1267990220));
	public static readonly Expression2 LookupKey086 = new Expression2(StringTable.GetString2(1267990179));
	public static readonly Expression2 LookupKey087 = new Expression2(StringTable.GetString2(1267990146));
	public static readonly Expression2 LookupKey088 = new Expression2(StringTable.GetString2(1267990113));
	public static readonly Expression2 LookupKey089 = new Expression2(StringTable.GetString2(1267990080));
	public static readonly Expression2 LookupKey090 = new Expression2(StringTable.GetString2(1267990055));
	public static readonly Expression2 LookupKey091 = new Expression2(StringTable.GetString2(1267990022));
	public static readonly Expression2 LookupKey092 = new Expression2(StringTable.GetString2(1267990501));
	public static readonly Expression2 LookupKey093 = new Expression2(StringTable.GetString2(1267990468));
	public static readonly Expression2 LookupKey094 = new Expression2(StringTable.GetString2(1267990427));
	/// <summary>
	/// The aliases depend on declaration order: LookupKey082, 083, 084 and 086 must already be
	/// assigned when these initializers run. Moving the aliases above those fields would leave them
	/// null.
	/// </summary>
	public static readonly Expression2 LookupKey095 = LookupKey082;
	public static readonly Expression2 LookupKey096 = LookupKey083;
	public static readonly Expression2 LookupKey097 = LookupKey084;
	/// <summary>
	/// The alias run skips LookupKey085. This field reuses LookupKey086, so it shares that
	/// instance.
	/// </summary>
	public static readonly Expression2 LookupKey098 = LookupKey086;
	/// <summary>
	/// From here on, each field is a fresh instance again, built from its own table id.
	/// </summary>
	public static readonly Expression2 LookupKey099 = new Expression2(StringTable.GetString2(1267990394));
	public static readonly Expression2 LookupKey100 = new Expression2(StringTable.GetString2(1267990362));
	public static readonly Expression2 LookupKey101 = new Expression2(StringTable.GetString2(1267990330));
	public static readonly Expression2 LookupKey102 = new Expression2(StringTable.GetString2(1267990297));
	public static readonly Expression2 LookupKey103 = new Expression2(StringTable.GetString2(1267988728));
	public static readonly Expression2 LookupKey104 = new Expression2(StringTable.GetString2(1267988703));
	public static readonly Expression2 LookupKey105 = new Expression2(StringTable.GetString2(1267988670));
	public static readonly Expression2 LookupKey106 = new Expression2(StringTable.GetString2(1267988637));
	public static readonly Expression2 LookupKey107 = new Expression2(StringTable.GetString2(1267988604));
	public static readonly Expression2 LookupKey108 = new Expression2(StringTable.GetString2(1267988574));
	public static readonly Expression2 LookupKey109 = new Expression2(StringTable.GetString2(1267988536));
	public static readonly Expression2 LookupKey110 = new Expression2(StringTable.GetString2(1267988506));
	public static readonly Expression2 LookupKey111 = new Expression2(StringTable.GetString2(1267988484));
	public static readonly Expression2 LookupKey112 = new Expression2(StringTable.GetString2(1267988966));
	public static readonly Expression2 LookupKey113 = new Expression2(StringTable.GetString2(1267988928));
	public static readonly Expression2 LookupKey114 = new Expression2(StringTable.GetString2(1267988896));
}
