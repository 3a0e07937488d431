/// <summary>
/// Builds a registry of 234 rows, each added by one ItemRegistry.Add call that pairs a name fetched
/// from StringTable.GetString2 with an integer id and four small integers after it, plus an int
/// array on four of the rows. The class holds no state: all of its work is in the static
/// BuildTable, and the empty public constructor adds nothing. Ids are listed in strictly ascending
/// order from 0 to 367 with gaps, so an id such as 53, 54 or 55 never receives an entry here.
/// </summary>
internal sealed class RangeTableFactory
{
    public RangeTableFactory()
    {
    }

    /// <summary>
    /// Each call creates a new ItemRegistry and repeats every Add, so two calls return separate
    /// registries built from identical rows. Across all rows, the first value after the id is 0, 1
    /// or 2, the second runs from -1 through 4, the third is 0, 1 or 2, and the last is 0 or 1.
    /// </summary>
    public static ItemRegistry BuildTable()
    {
        ItemRegistry registry = new ItemRegistry();
        // The keys passed to GetString2 do not follow the order of the ids. For example, id 0 uses
        // 1268169779, while id 1 on the next row uses the smaller 1268141769, so a row's name
        // cannot be found by stepping through keys in id order.
        registry.Add(StringTable.GetString2(1268169779), 0, 1, -1, 0, 0);
        // Id 1 is one of four rows that pass the optional int array. Its array has three elements,
        // {1, 0, 0}. Of the other three, ids 101 and 102 pass four elements each and id 216 passes
        // three. Id 1 also has 0 as its first value, which it shares with only five other rows:
        // ids 29, 78, 100, 148 and 216.
        registry.Add(StringTable.GetString2(1268141769), 1, 0, -1, 1, 0, new int[] { 1, 0, 0 });
        registry.Add(StringTable.GetString2(1268169775), 2, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268169764), 3, 1, 1, 1, 0);
        // Ids 4 through 9 form a run of six consecutive rows with identical values 1, -1, 0, 0. Id
        // 0 at the top and id 12 below use the same four values.
        registry.Add(StringTable.GetString2(1268169797), 4, 1, -1, 0, 0);
        registry.Add(StringTable.GetString2(1268169750), 5, 1, -1, 0, 0);
        registry.Add(StringTable.GetString2(1268169728), 6, 1, -1, 0, 0);
        registry.Add(StringTable.GetString2(1268170238), 7, 1, -1, 0, 0);
        registry.Add(StringTable.GetString2(1268170228), 8, 1, -1, 0, 0);
        registry.Add(StringTable.GetString2(1268170210), 9, 1, -1, 0, 0);
        // Id 10 is the only row whose second and third values are both 0. The other rows with 0 as
        // the second value are 19, 34, 35, 63, 74 and 221, and each of them has 1 as the third
        // value.
        registry.Add(StringTable.GetString2(1268170205), 10, 1, 0, 0, 0);
        registry.Add(StringTable.GetString2(1268170196), 11, 1, -1, 1, 0);
        registry.Add(StringTable.GetString2(1268170178), 12, 1, -1, 0, 0);
        registry.Add(StringTable.GetString2(1268170174), 13, 1, -1, 1, 0);
        registry.Add(StringTable.GetString2(1268170153), 14, 1, -1, 1, 0);
        registry.Add(StringTable.GetString2(1268170149), 15, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268170131), 16, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268170121), 17, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268170119), 18, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268135282), 19, 1, 0, 1, 0);
        registry.Add(StringTable.GetString2(1268170108), 20, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268170089), 21, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268170087), 22, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268170078), 23, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268170058), 24, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268170048), 25, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268170046), 26, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268170027), 27, 1, 2, 1, 0);
        registry.Add(StringTable.GetString2(1268170023), 28, 1, -1, 0, 0);
        // Id 29 reads 0, -1, 0, 1, and id 78 repeats exactly those four values. The last value is
        // 1 on only eleven rows in the table: ids 29, 63, 74, 75, 76, 77, 78, 125, 148, 221 and
        // 244.
        registry.Add(StringTable.GetString2(1268170002), 29, 0, -1, 0, 1);
        registry.Add(StringTable.GetString2(1268169998), 30, 1, 2, 1, 0);
        registry.Add(StringTable.GetString2(1268170491), 31, 1, 3, 1, 0);
        registry.Add(StringTable.GetString2(1268170481), 32, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268170479), 33, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1267910891), 34, 1, 0, 1, 0);
        registry.Add(StringTable.GetString2(1267930867), 35, 1, 0, 1, 0);
        registry.Add(StringTable.GetString2(1268170459), 36, 1, -1, 1, 0);
        registry.Add(StringTable.GetString2(1268170449), 37, 1, -1, 1, 0);
        registry.Add(StringTable.GetString2(1268170440), 38, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268170438), 39, 1, 2, 1, 0);
        // Ids 40 through 45, and then 47, repeat 1, 3, 0, 0. Id 46 sits between them and breaks
        // the run by having -1 in place of 3.
        registry.Add(StringTable.GetString2(1268170428), 40, 1, 3, 0, 0);
        registry.Add(StringTable.GetString2(1268170415), 41, 1, 3, 0, 0);
        registry.Add(StringTable.GetString2(1268170404), 42, 1, 3, 0, 0);
        registry.Add(StringTable.GetString2(1268170389), 43, 1, 3, 0, 0);
        registry.Add(StringTable.GetString2(1268170370), 44, 1, 3, 0, 0);
        registry.Add(StringTable.GetString2(1268170367), 45, 1, 3, 0, 0);
        registry.Add(StringTable.GetString2(1268170346), 46, 1, -1, 0, 0);
        registry.Add(StringTable.GetString2(1268170336), 47, 1, 3, 0, 0);
        registry.Add(StringTable.GetString2(1268170333), 48, 1, 2, 1, 0);
        // Ids 49 to 52 are four consecutive rows with 2 as the first value. The only other rows
        // with 2 in that position are ids 83, 164, 165 and 252.
        registry.Add(StringTable.GetString2(1268170314), 49, 2, -1, 0, 0);
        registry.Add(StringTable.GetString2(1268170309), 50, 2, -1, 0, 0);
        registry.Add(StringTable.GetString2(1268170289), 51, 2, -1, 0, 0);
        registry.Add(StringTable.GetString2(1268170284), 52, 2, -1, 0, 0);
        // After id 52 the ids jump to 56, so 53 to 55 are skipped.
        registry.Add(StringTable.GetString2(1268135922), 56, 1, -1, 1, 0);
        registry.Add(StringTable.GetString2(1268170271), 57, 1, -1, 1, 0);
        registry.Add(StringTable.GetString2(1268170262), 58, 1, -1, 1, 0);
        registry.Add(StringTable.GetString2(1268170243), 59, 1, -1, 1, 0);
        registry.Add(StringTable.GetString2(1268170745), 60, 1, -1, 1, 0);
        registry.Add(StringTable.GetString2(1268170742), 61, 1, 3, 0, 0);
        registry.Add(StringTable.GetString2(1268170723), 62, 1, -1, 0, 0);
        // Id 63 reads 1, 0, 1, 1. Ids 74 and 221 are the only other rows with exactly these
        // values.
        registry.Add(StringTable.GetString2(1268170713), 63, 1, 0, 1, 1);
        registry.Add(StringTable.GetString2(1268170710), 64, 1, -1, 0, 0);
        registry.Add(StringTable.GetString2(1268170690), 65, 1, 3, 1, 0);
        registry.Add(StringTable.GetString2(1268170687), 66, 1, 3, 1, 0);
        registry.Add(StringTable.GetString2(1268170676), 67, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268170658), 68, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268170654), 69, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268170635), 70, 1, -1, 1, 0);
        registry.Add(StringTable.GetString2(1268170629), 71, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268170610), 72, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268170605), 73, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268170584), 74, 1, 0, 1, 1);
        // Ids 75 to 77 share 1, 1, 0, 1. Together with id 244, they are the only rows whose last
        // value is 1 and whose second value is positive.
        registry.Add(StringTable.GetString2(1268170582), 75, 1, 1, 0, 1);
        registry.Add(StringTable.GetString2(1268170562), 76, 1, 1, 0, 1);
        registry.Add(StringTable.GetString2(1268170559), 77, 1, 1, 0, 1);
        registry.Add(StringTable.GetString2(1268170537), 78, 0, -1, 0, 1);
        registry.Add(StringTable.GetString2(1268170532), 82, 1, -1, 1, 0);
        registry.Add(StringTable.GetString2(1268170519), 83, 2, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268170503), 86, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268168956), 97, 1, 2, 1, 0);
        registry.Add(StringTable.GetString2(1268168936), 98, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268168933), 99, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268168914), 100, 0, -1, 1, 0);
        // Ids 101 and 102 carry identical rows: the same four values 1, -1, 0, 0 and the same
        // four-element array {1, 0, 1, 1}.
        registry.Add(StringTable.GetString2(1268168909), 101, 1, -1, 0, 0, new int[] { 1, 0, 1, 1 });
        registry.Add(StringTable.GetString2(1268168895), 102, 1, -1, 0, 0, new int[] { 1, 0, 1, 1 });
        registry.Add(StringTable.GetString2(1268168873), 105, 1, 1, 0, 0);
        registry.Add(StringTable.GetString2(1268168869), 109, 1, -1, 1, 0);
        registry.Add(StringTable.GetString2(1268168851), 111, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268168840), 112, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268168836), 113, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268168816), 114, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268168803), 115, 1, -1, 1, 0);
        registry.Add(StringTable.GetString2(1268168792), 116, 1, -1, 1, 0);
        registry.Add(StringTable.GetString2(1268168788), 117, 1, 2, 1, 0);
        registry.Add(StringTable.GetString2(1268168768), 118, 1, 1, 1, 0);
        // Id 119 is the first row with 4 as its second value. The other rows with 4 there are ids
        // 143, 273, 286, 289, 293, 302 and 316.
        registry.Add(StringTable.GetString2(1268168765), 119, 1, 4, 1, 0);
        registry.Add(StringTable.GetString2(1268168751), 120, 1, -1, 1, 0);
        registry.Add(StringTable.GetString2(1268168734), 121, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268168715), 124, 1, -1, 1, 0);
        registry.Add(StringTable.GetString2(1268168704), 125, 1, -1, 0, 1);
        registry.Add(StringTable.GetString2(1268169213), 126, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268169193), 127, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268169188), 128, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268169173), 129, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1267962713), 130, 1, 1, 0, 0);
        registry.Add(StringTable.GetString2(1268153839), 131, 1, 1, 0, 0);
        registry.Add(StringTable.GetString2(1268169159), 140, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268169143), 141, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268169127), 142, 1, 3, 1, 0);
        registry.Add(StringTable.GetString2(1268169117), 143, 1, 4, 1, 0);
        registry.Add(StringTable.GetString2(1268169099), 144, 1, -1, 1, 0);
        registry.Add(StringTable.GetString2(1268169089), 148, 0, -1, 1, 1);
        registry.Add(StringTable.GetString2(1268169074), 150, 1, -1, 1, 0);
        registry.Add(StringTable.GetString2(1268169071), 162, 1, 1, 1, 0);
        // Ids 163 to 165 are the first rows with 2 as the third value. Of these, 164 and 165 also
        // have 2 as the first value.
        registry.Add(StringTable.GetString2(1268169051), 163, 1, 1, 2, 0);
        registry.Add(StringTable.GetString2(1268169045), 164, 2, 1, 2, 0);
        registry.Add(StringTable.GetString2(1268169030), 165, 2, 2, 2, 0);
        registry.Add(StringTable.GetString2(1268169010), 167, 1, -1, 1, 0);
        registry.Add(StringTable.GetString2(1268169007), 168, 1, -1, 1, 0);
        registry.Add(StringTable.GetString2(1268168996), 169, 1, -1, 0, 0);
        registry.Add(StringTable.GetString2(1268168983), 183, 1, -1, 0, 0);
        registry.Add(StringTable.GetString2(1268168961), 184, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268169470), 189, 1, 3, 0, 0);
        registry.Add(StringTable.GetString2(1268169455), 190, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268169439), 193, 1, -1, 0, 0);
        registry.Add(StringTable.GetString2(1268169418), 194, 1, -1, 0, 0);
        registry.Add(StringTable.GetString2(1268169415), 195, 1, 3, 0, 0);
        registry.Add(StringTable.GetString2(1268169393), 196, 1, 3, 0, 0);
        registry.Add(StringTable.GetString2(1268169389), 197, 1, -1, 1, 0);
        registry.Add(StringTable.GetString2(1268169369), 198, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268169353), 199, 1, 3, 0, 0);
        registry.Add(StringTable.GetString2(1268169339), 212, 1, 2, 1, 0);
        registry.Add(StringTable.GetString2(1268169333), 213, 1, 2, 1, 0);
        // Id 216 is the only row with the values 0, -1, 0, 0. It is also the last of the four rows
        // that pass an int array, here {1, 0, 1}.
        registry.Add(StringTable.GetString2(1268169317), 216, 0, -1, 0, 0, new int[] { 1, 0, 1 });
        registry.Add(StringTable.GetString2(1268169298), 219, 1, -1, 1, 0);
        registry.Add(StringTable.GetString2(1268169292), 220, 1, -1, 1, 0);
        registry.Add(StringTable.GetString2(1268169278), 221, 1, 0, 1, 1);
        registry.Add(StringTable.GetString2(1268169258), 222, 1, -1, 1, 0);
        registry.Add(StringTable.GetString2(1268169248), 227, 1, -1, 0, 0);
        // Id 228 has 2 as its third value with -1 as its second. Ids 317 and 330 are the only
        // other rows with that pairing.
        registry.Add(StringTable.GetString2(1268169235), 228, 1, -1, 2, 0);
        registry.Add(StringTable.GetString2(1268169218), 229, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268169727), 230, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268169716), 231, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268169697), 232, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268169693), 233, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268169673), 234, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268169669), 235, 1, 3, 0, 0);
        registry.Add(StringTable.GetString2(1268169650), 244, 1, 1, 1, 1);
        registry.Add(StringTable.GetString2(1268169647), 247, 1, -1, 1, 0);
        // Id 252 is the only row with the values 2, 2, 0, 0. The ids around it show the gaps
        // again: 248 to 251 come before it, and 253 to 260 after it, with no entries.
        registry.Add(StringTable.GetString2(1268169638), 252, 2, 2, 0, 0);
        registry.Add(StringTable.GetString2(1268169622), 261, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268169605), 267, 1, -1, 1, 0);
        registry.Add(StringTable.GetString2(1268169579), 269, 1, -1, 0, 0);
        registry.Add(StringTable.GetString2(1268169574), 270, 1, -1, 1, 0);
        registry.Add(StringTable.GetString2(1268169559), 271, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268169537), 272, 1, -1, 1, 0);
        // Ids 273 through 302 run without gaps. On every one of these rows the first value is 1,
        // the third is 1 and the last is 0, while the second value varies between 1 and 4.
        registry.Add(StringTable.GetString2(1268169523), 273, 1, 4, 1, 0);
        registry.Add(StringTable.GetString2(1268169507), 274, 1, 2, 1, 0);
        registry.Add(StringTable.GetString2(1268169501), 275, 1, 2, 1, 0);
        registry.Add(StringTable.GetString2(1268169480), 276, 1, 2, 1, 0);
        registry.Add(StringTable.GetString2(1268163835), 277, 1, 3, 1, 0);
        registry.Add(StringTable.GetString2(1268163818), 278, 1, 3, 1, 0);
        registry.Add(StringTable.GetString2(1268163802), 279, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268163799), 280, 1, 3, 1, 0);
        registry.Add(StringTable.GetString2(1268163783), 281, 1, 3, 1, 0);
        registry.Add(StringTable.GetString2(1268163763), 282, 1, 3, 1, 0);
        registry.Add(StringTable.GetString2(1268163752), 283, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268163739), 284, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268163723), 285, 1, 2, 1, 0);
        registry.Add(StringTable.GetString2(1268163719), 286, 1, 4, 1, 0);
        registry.Add(StringTable.GetString2(1268163703), 287, 1, 3, 1, 0);
        registry.Add(StringTable.GetString2(1268163680), 288, 1, 2, 1, 0);
        registry.Add(StringTable.GetString2(1268163666), 289, 1, 4, 1, 0);
        registry.Add(StringTable.GetString2(1268163648), 290, 1, 3, 1, 0);
        registry.Add(StringTable.GetString2(1268163638), 291, 1, 3, 1, 0);
        registry.Add(StringTable.GetString2(1268163617), 292, 1, 3, 1, 0);
        registry.Add(StringTable.GetString2(1268163606), 293, 1, 4, 1, 0);
        registry.Add(StringTable.GetString2(1268163591), 294, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268164087), 295, 1, 3, 1, 0);
        registry.Add(StringTable.GetString2(1268164065), 296, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268164050), 297, 1, 3, 1, 0);
        registry.Add(StringTable.GetString2(1268164032), 298, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268164030), 299, 1, 2, 1, 0);
        registry.Add(StringTable.GetString2(1268164009), 300, 1, 3, 1, 0);
        registry.Add(StringTable.GetString2(1268163995), 301, 1, 3, 1, 0);
        registry.Add(StringTable.GetString2(1268163991), 302, 1, 4, 1, 0);
        // Ids 303 through 316 all have 2 as their third value. Within that run the second value is
        // 2, except for 3 at id 309 and 4 at id 316.
        registry.Add(StringTable.GetString2(1268163969), 303, 1, 2, 2, 0);
        registry.Add(StringTable.GetString2(1268163955), 304, 1, 2, 2, 0);
        registry.Add(StringTable.GetString2(1268163948), 305, 1, 2, 2, 0);
        registry.Add(StringTable.GetString2(1268163933), 306, 1, 2, 2, 0);
        registry.Add(StringTable.GetString2(1268163919), 307, 1, 2, 2, 0);
        registry.Add(StringTable.GetString2(1268163898), 308, 1, 2, 2, 0);
        registry.Add(StringTable.GetString2(1268163894), 309, 1, 3, 2, 0);
        registry.Add(StringTable.GetString2(1268163879), 310, 1, 2, 2, 0);
        registry.Add(StringTable.GetString2(1268163859), 311, 1, 2, 2, 0);
        registry.Add(StringTable.GetString2(1268163843), 312, 1, 2, 2, 0);
        registry.Add(StringTable.GetString2(1268164349), 313, 1, 2, 2, 0);
        registry.Add(StringTable.GetString2(1268164331), 314, 1, 2, 2, 0);
        registry.Add(StringTable.GetString2(1268164327), 315, 1, 2, 2, 0);
        registry.Add(StringTable.GetString2(1268164307), 316, 1, 4, 2, 0);
        registry.Add(StringTable.GetString2(1268164303), 317, 1, -1, 2, 0);
        // Ids 318 to 324 form a run of seven rows with 1, -1, 0, 0. Ids 325 to 328 follow with 2
        // in place of -1.
        registry.Add(StringTable.GetString2(1268164292), 318, 1, -1, 0, 0);
        registry.Add(StringTable.GetString2(1268164272), 319, 1, -1, 0, 0);
        registry.Add(StringTable.GetString2(1268164258), 320, 1, -1, 0, 0);
        registry.Add(StringTable.GetString2(1268164252), 321, 1, -1, 0, 0);
        registry.Add(StringTable.GetString2(1268164232), 322, 1, -1, 0, 0);
        registry.Add(StringTable.GetString2(1268164229), 323, 1, -1, 0, 0);
        registry.Add(StringTable.GetString2(1268164210), 324, 1, -1, 0, 0);
        registry.Add(StringTable.GetString2(1268164206), 325, 1, 2, 0, 0);
        registry.Add(StringTable.GetString2(1268164186), 326, 1, 2, 0, 0);
        registry.Add(StringTable.GetString2(1268164182), 327, 1, 2, 0, 0);
        registry.Add(StringTable.GetString2(1268164167), 328, 1, 2, 0, 0);
        registry.Add(StringTable.GetString2(1268164150), 329, 1, -1, 0, 0);
        registry.Add(StringTable.GetString2(1268164132), 330, 1, -1, 2, 0);
        registry.Add(StringTable.GetString2(1268164113), 331, 1, 2, 0, 0);
        registry.Add(StringTable.GetString2(1268164098), 332, 1, 2, 1, 0);
        // After id 332 the ids jump to 336, so 333 to 335 are skipped.
        registry.Add(StringTable.GetString2(1268164607), 336, 1, -1, 1, 0);
        registry.Add(StringTable.GetString2(1268164589), 337, 1, 2, 1, 0);
        registry.Add(StringTable.GetString2(1268164569), 342, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268164555), 343, 1, 1, 1, 0);
        registry.Add(StringTable.GetString2(1268164549), 344, 1, -1, 0, 0);
        registry.Add(StringTable.GetString2(1268164534), 345, 1, -1, 0, 0);
        registry.Add(StringTable.GetString2(1268164514), 346, 1, 2, 0, 0);
        registry.Add(StringTable.GetString2(1268164508), 347, 1, 1, 0, 0);
        registry.Add(StringTable.GetString2(1268151693), 354, 1, -1, 1, 0);
        registry.Add(StringTable.GetString2(1267846910), 359, 1, -1, 1, 0);
        registry.Add(StringTable.GetString2(1268164483), 360, 1, -1, 1, 0);
        // Ids 361 to 367 close the table as seven consecutive rows with 1, -1, 0, 0. They come
        // after ids 354, 359 and 360, which have 1 as their third value instead of 0.
        registry.Add(StringTable.GetString2(1268164476), 361, 1, -1, 0, 0);
        registry.Add(StringTable.GetString2(1268164461), 362, 1, -1, 0, 0);
        registry.Add(StringTable.GetString2(1268164442), 363, 1, -1, 0, 0);
        registry.Add(StringTable.GetString2(1268164439), 364, 1, -1, 0, 0);
        registry.Add(StringTable.GetString2(1268164417), 365, 1, -1, 0, 0);
        registry.Add(StringTable.GetString2(1268164413), 366, 1, -1, 0, 0);
        // Id 367 is the highest id registered, so the returned registry spans ids 0 to 367 in 234
        // rows.
        registry.Add(StringTable.GetString2(1268164392), 367, 1, -1, 0, 0);
        return registry;
    }
}
