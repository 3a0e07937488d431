/// <summary>
/// Builds a quad tree of edge value arrays. Each node keeps the four arrays it is given. When the
/// region's plg is set, the node also derives halved arrays and builds four children from the
/// region's Bottom, Top, Right and Left subregions. Top and left values are halved using
/// ParentMetrics offsets and the parity of pln. Bottom and right values use LeftMetrics offsets and
/// the parity of plo. Parity decides which of the low and high results adds 1 before dividing, so
/// odd and even starts round differently.
/// </summary>
internal sealed class CellBorderMap : QuadTreeNode
{
    public int[] topEdges;
    public int[] bottomEdges;
    public int[] leftEdges;
    public int[] rightEdges;

    public CellBorderMap(SubbandNode region, int[] top, int[] bottom, int[] left, int[] right, int count)
        : base(region.plp, region.plq, region.plr, region.pls)
    {
        // The arrays are stored by reference, not copied, and a node without plg stops after this.
        topEdges = top;
        bottomEdges = bottom;
        leftEdges = left;
        rightEdges = right;

        if (!region.plg)
            return;

        HasChildren = true;
        // Example with parityX 0, top value 10, GetDescent 1 and GetSpacing 0: topLow = (10 + 1 -
        // 1) / 2 = 5 and topHigh = 10 / 2 = 5. With parityX 1 they become 9 / 2 = 4 and 11 / 2 =
        // 5.
        int parityX = region.pln % 2;
        int parityY = region.plo % 2;
        IPageMetrics horizontal = region.ParentMetrics;
        IPageMetrics vertical = region.LeftMetrics;
        int horizontalLowStart = horizontal.GetDescent();
        int horizontalHighStart = horizontal.GetSpacing();
        int horizontalLowEnd = horizontal.GetLeading();
        int horizontalHighEnd = horizontal.GetPadding();
        int verticalLowStart = vertical.GetDescent();
        int verticalHighStart = vertical.GetSpacing();
        int verticalLowEnd = vertical.GetLeading();
        int verticalHighEnd = vertical.GetPadding();

        // Each derived array has exactly count entries, and count must not exceed any input
        // array's length or indexing throws.
        int[] topLow = new int[count];
        int[] bottomLow = new int[count];
        int[] leftLow = new int[count];
        int[] rightLow = new int[count];
        int[] topHigh = new int[count];
        int[] bottomHigh = new int[count];
        int[] leftHigh = new int[count];
        int[] rightHigh = new int[count];

        for (int i = count - 1; i >= 0; i--)
        {
            int value = top[i];
            if (parityX == 0)
            {
                topLow[i] = (value + 1 - horizontalLowStart) / 2;
                topHigh[i] = (value - horizontalHighStart) / 2;
            }
            else
            {
                topLow[i] = (value - horizontalLowStart) / 2;
                topHigh[i] = (value + 1 - horizontalHighStart) / 2;
            }

            value = bottom[i];
            if (parityY == 0)
            {
                bottomLow[i] = (value + 1 - verticalLowStart) / 2;
                bottomHigh[i] = (value - verticalHighStart) / 2;
            }
            else
            {
                bottomLow[i] = (value - verticalLowStart) / 2;
                bottomHigh[i] = (value + 1 - verticalHighStart) / 2;
            }

            value = left[i];
            if (parityX == 0)
            {
                // End values add their offsets instead of subtracting, and the parity choice
                // flips: with parity 0 the high result subtracts 1.
                leftLow[i] = (value + horizontalLowEnd) / 2;
                leftHigh[i] = (value - 1 + horizontalHighEnd) / 2;
            }
            else
            {
                leftLow[i] = (value - 1 + horizontalLowEnd) / 2;
                leftHigh[i] = (value + horizontalHighEnd) / 2;
            }

            value = right[i];
            if (parityY == 0)
            {
                rightLow[i] = (value + verticalLowEnd) / 2;
                rightHigh[i] = (value - 1 + verticalHighEnd) / 2;
            }
            else
            {
                rightLow[i] = (value - 1 + verticalLowEnd) / 2;
                rightHigh[i] = (value + verticalHighEnd) / 2;
            }
        }

        // SouthEast takes every high array and NorthWest every low one. NorthEast pairs low top
        // and left with high bottom and right, SouthWest the reverse.
        SouthEast = new CellBorderMap(region.Bottom, topHigh, bottomHigh, leftHigh, rightHigh, count);
        NorthEast = new CellBorderMap(region.Top, topLow, bottomHigh, leftLow, rightHigh, count);
        SouthWest = new CellBorderMap(region.Right, topHigh, bottomLow, leftHigh, rightLow, count);
        NorthWest = new CellBorderMap(region.Left, topLow, bottomLow, leftLow, rightLow, count);
    }
}
