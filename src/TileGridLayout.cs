/*
 * Derives tile-grid and per-level sample geometry from a codestream header and decoder specs. The
 * current tile position lives in TileColumn and TileRow. The constructor copies the image and tile
 * extents from the header and computes how many tiles cover the image. Most other methods turn
 * those extents, plus a level count taken from Context, into sample counts and start positions by
 * ceiling division by powers of two. Several calls check the caller's index against Variance(),
 * the row-major index of the current tile. InitializeSubband walks a ParameterSet tree and fills
 * in block sizes, block counts and Level.
 */
using System;

internal abstract class TileGridLayout : IBlockMetric, IMetricReader, IBaseMetric
{
    /// <summary>
    /// The five per-index arrays are sized by TileCount from the header. They are indexed later by
    /// the c or cmpLvl arguments, not by tile.
    /// </summary>
    protected internal TileGridLayout(CodestreamHeader source, DecoderSpecs context)
    {
        Context = context;
        Source = source;
        TileCount = source.__n7403315a2432116e496716dc();
        TileXIndices = new int[TileCount];
        TileYIndices = new int[TileCount];
        TileXOffsets = new int[TileCount];
        TileYOffsets = new int[TileCount];
        ImageWidth = source.__n88f78e515346e82fda9ad3ad();
        ImageHeight = source.__n11ee15db7a54a45e00b05ee5();
        ImageLeft = source.__n46bdc68f5d63e70a814d5ce2();
        ImageTop = source.__n16e050f0a11e9425ed84be34();
        Point2 origin = source.oib(null);
        TileLeft = origin.X;
        TileTop = origin.Y;
        TileWidth = source.__n6e95e14061527e6f96a36301();
        TileHeight = source.__nf3ee6fc83933bbdc9fa50153();
        // This is a ceiling division measured from the grid origin. With ImageLeft 0, ImageWidth
        // 1000, TileLeft 0 and TileWidth 256, the result is 1255 / 256 = 4 tiles, covering 0 to
        // 1024.
        TilesPerRow = (ImageLeft + ImageWidth - TileLeft + TileWidth - 1) / TileWidth;
        TilesPerColumn = (ImageTop + ImageHeight - TileTop + TileHeight - 1) / TileHeight;
        // Cached product of the two counts; Normalized computes the same product again from the
        // current fields.
        TileTotal = TilesPerRow * TilesPerColumn;
    }

    public virtual int Minimum()
    {
        return Source.__n9aa7dc84918dd496046d9329();
    }

    public virtual int Maximum()
    {
        return Source.__n784e55f413ce8803040b46c9();
    }

    public virtual int Average()
    {
        return TileCount;
    }

    /// <summary>
    /// Row-major index of the current tile. With 4 tiles per row, row 2 and column 1 give index 9.
    /// </summary>
    public virtual int Variance()
    {
        return TileRow * TilesPerRow + TileColumn;
    }

    public static string[][] TileNameTable()
    {
        return TileNames;
    }

    public virtual int Level()
    {
        return TileIndex;
    }

    public virtual float GetScale()
    {
        return Scale;
    }

    /// <summary>
    /// Multiplies BitsPerComponent by 8, divides by the two header values in turn, caches the
    /// result in BitsPerPixel and returns it.
    /// </summary>
    public virtual float BitRate()
    {
        BitsPerPixel = (float)(BitsPerComponent * 8) / Source.__n1619f24933529b4d2630bbd9() / Source.__ndecc7159df5c9b323f156620();
        return BitsPerPixel;
    }

    public virtual int Components()
    {
        return Channels;
    }

    public virtual int Depth()
    {
        return BitsPerComponent;
    }

    public virtual int Deviation()
    {
        return Source.oib(null).X;
    }

    public virtual int Count()
    {
        return Source.oib(null).Y;
    }

    public virtual int TileRowSpan()
    {
        return Source.__n6e95e14061527e6f96a36301();
    }

    public virtual int Total()
    {
        return Source.__nf3ee6fc83933bbdc9fa50153();
    }

    public int AddDeviation(int lvl)
    {
        return this.Source.oic(lvl);
    }

    public virtual int AddCount(int lvl)
    {
        return this.Source.oid(lvl);
    }

    /// <summary>
    /// Width of the current tile at level lvl. The top level for the tile comes from Context. A
    /// larger lvl throws, naming the tile column and row.
    /// </summary>
    public virtual int Accumulate(int lvl)
    {
        int num = Context.aetg.__nfcb7b3cb5c0574122b862c0e(Variance());
        bool flag = lvl > num;
        if (flag)
        {
            throw new ArgumentException(StringTable.GetString2(1267914856) + TileColumn.ToString() + StringTable.GetString2(1267913200) + TileRow.ToString());
        }
        int num2 = num - lvl;
        // The first column starts at the image's left edge instead of the grid line, and the last
        // column ends at the image's right edge. This way, partial edge tiles only count samples
        // that lie inside the image.
        int num3 = ((TileColumn == 0) ? ImageLeft : (TileLeft + TileColumn * TileWidth));
        int num4 = ((TileColumn < TilesPerRow - 1) ? (TileLeft + (TileColumn + 1) * TileWidth) : (ImageLeft + ImageWidth));
        // Computes ceil(x1 / 2^num2) - ceil(x0 / 2^num2). For example, with a top level of 5 and
        // lvl 3, the divisor is 4. For a middle tile from 256 to 512, that gives 128 - 64 = 64.
        int result = (num4 + (1 << num2) - 1) / (1 << num2) - (num3 + (1 << num2) - 1) / (1 << num2);
        return result;
    }

    /// <summary>
    /// Vertical counterpart of Accumulate: it uses TileRow, the image top and bottom, and the same
    /// ceiling-shift formula.
    /// </summary>
    public virtual int AddTotal(int lvl)
    {
        int num = Context.aetg.__nfcb7b3cb5c0574122b862c0e(Variance());
        bool flag = lvl > num;
        if (flag)
        {
            throw new ArgumentException(StringTable.GetString2(1267914856) + TileColumn.ToString() + StringTable.GetString2(1267913200) + TileRow.ToString());
        }
        int num2 = num - lvl;
        int num3 = ((TileRow == 0) ? ImageTop : (TileTop + TileRow * TileHeight));
        int num4 = ((TileRow < TilesPerColumn - 1) ? (TileTop + (TileRow + 1) * TileHeight) : (ImageTop + ImageHeight));
        int result = (num4 + (1 << num2) - 1) / (1 << num2) - (num3 + (1 << num2) - 1) / (1 << num2);
        return result;
    }

    /// <summary>
    /// Width of the whole image at level lvl, using the image-wide top level from Context rather
    /// than the current tile's. With ImageLeft 0, ImageWidth 1000 and a shift of 2, the result is
    /// 250 - 0 = 250.
    /// </summary>
    public virtual int AddAverage(int lvl)
    {
        int num = Context.aetg.__n59199acfbe7b5e2410d7f24e();
        bool flag = lvl > num;
        if (flag)
        {
            throw new ArgumentException(StringTable.GetString2(1267914775));
        }
        int num2 = num - lvl;
        int result = (ImageLeft + ImageWidth + (1 << num2) - 1) / (1 << num2) - (ImageLeft + (1 << num2) - 1) / (1 << num2);
        return result;
    }

    public virtual int AddVariance(int lvl)
    {
        int num = Context.aetg.__n59199acfbe7b5e2410d7f24e();
        bool flag = lvl > num;
        if (flag)
        {
            throw new ArgumentException(StringTable.GetString2(1267914775));
        }
        int num2 = num - lvl;
        int result = (ImageTop + ImageHeight + (1 << num2) - 1) / (1 << num2) - (ImageTop + (1 << num2) - 1) / (1 << num2);
        return result;
    }

    /// <summary>
    /// Returns ceil(ImageLeft / 2^(top - lvl)), the scaled left edge of the image; Round does the
    /// same for ImageTop.
    /// </summary>
    public virtual int Normalize(int lvl)
    {
        int num = Context.aetg.__n59199acfbe7b5e2410d7f24e();
        bool flag = lvl > num;
        if (flag)
        {
            throw new ArgumentException(StringTable.GetString2(1267914775));
        }
        int num2 = num - lvl;
        int result = (ImageLeft + (1 << num2) - 1) / (1 << num2);
        return result;
    }

    public virtual int Round(int lvl)
    {
        int num = Context.aetg.__n59199acfbe7b5e2410d7f24e();
        bool flag = lvl > num;
        if (flag)
        {
            throw new ArgumentException(StringTable.GetString2(1267914775));
        }
        int num2 = num - lvl;
        int result = (ImageTop + (1 << num2) - 1) / (1 << num2);
        return result;
    }

    /// <summary>
    /// Works only for the current tile: resLvl must equal Variance(), or it throws. The right edge
    /// is first divided, rounding up, by Source.oic(cmpLvl). It is then shifted by
    /// TileLevels[cmpLvl] - rl, and the scaled TileXOffsets[cmpLvl] is subtracted.
    /// </summary>
    public int AccumulateRange(int resLvl, int cmpLvl, int rl)
    {
        int num = Variance();
        bool flag = resLvl != num;
        if (flag)
        {
            throw new Exception(StringTable.GetString2(1267915195));
        }
        int num2 = TileLevels[cmpLvl] - rl;
        int num3 = ((TileColumn < TilesPerRow - 1) ? (TileLeft + (TileColumn + 1) * TileWidth) : (ImageLeft + ImageWidth));
        // Ceiling division. For example, a right edge of 512 with oic 2 gives 256, and an edge of
        // 1001 gives 501.
        num3 = (num3 + this.Source.oic(cmpLvl) - 1) / this.Source.oic(cmpLvl);
        int result = (num3 + (1 << num2) - 1) / (1 << num2) - (TileXOffsets[cmpLvl] + (1 << num2) - 1) / (1 << num2);
        return result;
    }

    /// <summary>
    /// Vertical counterpart of AccumulateRange, using TileRow, Source.oid and TileYOffsets.
    /// </summary>
    public int AddTotalRange(int resLvl, int cmpLvl, int rl)
    {
        int num = Variance();
        bool flag = resLvl != num;
        if (flag)
        {
            throw new Exception(StringTable.GetString2(1267915195));
        }
        int num2 = TileLevels[cmpLvl] - rl;
        int num3 = ((TileRow < TilesPerColumn - 1) ? (TileTop + (TileRow + 1) * TileHeight) : (ImageTop + ImageHeight));
        num3 = (num3 + this.Source.oid(cmpLvl) - 1) / this.Source.oid(cmpLvl);
        int result = (num3 + (1 << num2) - 1) / (1 << num2) - (TileYOffsets[cmpLvl] + (1 << num2) - 1) / (1 << num2);
        return result;
    }

    /// <summary>
    /// Image-wide width for index c. Both edges are ceiling-divided by oic(c), then ceiling-shifted
    /// by the level for c minus rl. With ImageLeft 0, width 1000, oic 2 and a shift of 1, that
    /// gives 0 to 500, then 250 - 0 = 250.
    /// </summary>
    public int AccumulatePair(int c, int rl)
    {
        int num = Context.aetg.__n59199acfbe7b5e2410d7f24e(c) - rl;
        int x = (ImageLeft + this.Source.oic(c) - 1) / this.Source.oic(c);
        int num2 = (ImageLeft + ImageWidth + this.Source.oic(c) - 1) / this.Source.oic(c);
        int result = (num2 + (1 << num) - 1) / (1 << num) - (x + (1 << num) - 1) / (1 << num);
        return result;
    }

    /// <summary>
    /// Vertical counterpart of AccumulatePair, using ImageTop, ImageHeight and oid(c).
    /// </summary>
    public int AddTotalPair(int c, int rl)
    {
        int num = Context.aetg.__n59199acfbe7b5e2410d7f24e(c) - rl;
        int x = (ImageTop + this.Source.oid(c) - 1) / this.Source.oid(c);
        int num2 = (ImageTop + ImageHeight + this.Source.oid(c) - 1) / this.Source.oid(c);
        int result = (num2 + (1 << num) - 1) / (1 << num) - (x + (1 << num) - 1) / (1 << num);
        return result;
    }

    /// <summary>
    /// Writes the current column and row into the given Point2 and returns that same object,
    /// avoiding an allocation. A new Point2 is created only for null.
    /// </summary>
    public Point2 AccumulateMatrix(Point2 point)
    {
        bool flag = point != null;
        Point2 result;
        if (flag)
        {
            point.X = TileColumn;
            point.Y = TileRow;
            result = point;
        }
        else
        {
            result = new Point2(TileColumn, TileRow);
        }
        return result;
    }

    /// <summary>
    /// Scaled left edge of the current tile for index c. A negative shift, meaning rl is above
    /// TileLevels[c], throws. The edge is clamped to ImageLeft, divided by oic(c) and then by
    /// 2^shift, rounding up each time. Column 1 with width 256, oic 1 and a shift of 2 gives 64.
    /// </summary>
    public int AddAveragePair(int c, int rl)
    {
        int num = TileLevels[c] - rl;
        bool flag = num < 0;
        if (flag)
        {
            throw new ArgumentException(StringTable.GetString2(1267914856) + TileColumn.ToString() + StringTable.GetString2(1267913200) + TileRow.ToString());
        }
        int value = Math.Max(TileLeft + TileColumn * TileWidth, ImageLeft);
        int value2 = (int)Math.Ceiling((double)value / (double)this.AddDeviation(c));
        int result = (int)Math.Ceiling((double)value2 / (double)(1 << num));
        return result;
    }

    /// <summary>
    /// Vertical counterpart of AddAveragePair, clamped to ImageTop and divided by oid(c).
    /// </summary>
    public int AddVariancePair(int c, int rl)
    {
        int num = TileLevels[c] - rl;
        bool flag = num < 0;
        if (flag)
        {
            throw new ArgumentException(StringTable.GetString2(1267914856) + TileColumn.ToString() + StringTable.GetString2(1267913200) + TileRow.ToString());
        }
        int value = Math.Max(TileTop + TileRow * TileHeight, ImageTop);
        int value2 = (int)Math.Ceiling((double)value / (double)this.AddCount(c));
        int result = (int)Math.Ceiling((double)value2 / (double)(1 << num));
        return result;
    }

    /// <summary>
    /// Same reuse rule as AccumulateMatrix, but fills in the tile counts per row and per column.
    /// </summary>
    public Point2 AddTotalMatrix(Point2 point)
    {
        bool flag = point != null;
        Point2 result;
        if (flag)
        {
            point.X = TilesPerRow;
            point.Y = TilesPerColumn;
            result = point;
        }
        else
        {
            result = new Point2(TilesPerRow, TilesPerColumn);
        }
        return result;
    }

    public int Normalized()
    {
        return TilesPerRow * TilesPerColumn;
    }

    /// <summary>
    /// Both arguments are checked before indexing. tIdx must be the current tile index, and c must
    /// lie in [0, TileCount); otherwise an ArgumentException is thrown.
    /// </summary>
    public ParameterSet GetTileParameters(int tIdx, int c)
    {
        bool flag = tIdx != Variance();
        if (flag)
        {
            throw new ArgumentException(StringTable.GetString2(1267915114));
        }
        bool flag2 = c < 0 || c >= TileCount;
        if (flag2)
        {
            throw new ArgumentException(StringTable.GetString2(1267915046));
        }
        return Tiles[c];
    }

    /// <summary>
    /// Checks ht against the names in TileNames under the 'B' key before building the
    /// CodestreamReader that is returned.
    /// </summary>
    public static TileGridLayout Create(IStreamCodec stem, CodestreamHeader src, ParameterList ht, DecoderSpecs crm, bool useROI, HeaderSegments roi)
    {
        ht.CheckList('B', ParameterList.ToNameArray(TileGridLayout.TileNameTable()));
        return new CodestreamReader(src, stem, crm, ht, useROI, roi);
    }

    public int QuantizeStep(int tLvl, int cmpLow, int cmpHigh)
    {
        return Context.aetn.__naf61f181a85f8c22a76530a6(tLvl, cmpLow, cmpHigh);
    }

    public int QuantizeStepAlt(int tLvl, int cmpLow, int cmpHigh)
    {
        return Context.aetn.__nad1d822ec11cd24d51a3bb75(tLvl, cmpLow, cmpHigh);
    }

    /// <summary>
    /// Fills in one node of a ParameterSet tree. A node with plg set has its four children handled
    /// recursively. Any other node gets its block size in plt and plu, its block counts in plk, and
    /// its Level.
    /// </summary>
    protected internal virtual void InitializeSubband(int c, ParameterSet mb)
    {
        int num = Variance();
        int cmpLvl = mb.plj;
        int a = Context.aetq.__nac0a5ea0ebb8d36cd23c89f4(3, num, c);
        int a2 = Context.aetq.__n110985fbc5b396c0f2e60f1d(3, num, c);
        bool flag = !mb.plg;
        if (flag)
        {
            // When aivu() is true, the sizes are powers of two. Each dimension takes whichever is
            // smaller: 2 to the aeuf of the Context block value, or 2 to the aeuf of the quantize
            // step. For nodes with a non-zero plj, the step exponent is reduced by 1.
            bool flag2 = Source.aivu();
            if (flag2)
            {
                int stepX = IntMath.aeuf(this.QuantizeStep(num, c, cmpLvl));
                int stepY = IntMath.aeuf(this.QuantizeStepAlt(num, c, cmpLvl));
                int blockX = IntMath.aeuf(a);
                int blockY = IntMath.aeuf(a2);
                int level = mb.plj;
                if (level != 0)
                {
                    // Example for plj not zero: with blockX 6 and stepX 5, 6 is not below 4, so
                    // plt becomes 1 << 4 = 16.
                    mb.plt = ((blockX < stepX - 1) ? (1 << blockX) : (1 << (stepX - 1)));
                    mb.plu = ((blockY < stepY - 1) ? (1 << blockY) : (1 << (stepY - 1)));
                }
                else
                {
                    mb.plt = ((blockX < stepX) ? (1 << blockX) : (1 << stepX));
                    mb.plu = ((blockY < stepY) ? (1 << blockY) : (1 << stepY));
                }
            }
            else
            {
                mb.plt = a;
                mb.plu = a2;
            }
            bool flag3 = mb.plk == null;
            if (flag3)
            {
                mb.plk = new Point2();
            }
            // A node with zero extent in either direction gets a block count of 0 by 0, and the
            // offset checks below are skipped.
            bool flag4 = mb.plr == 0 || mb.pls == 0;
            if (flag4)
            {
                mb.plk.X = 0;
                mb.plk.Y = 0;
            }
            else
            {
                int minimum = this.Minimum();
                int maximum = this.Maximum();
                int offsetX = minimum;
                int offsetY = maximum;
                int orientation = mb.plm;
                int num4 = orientation;
                // plm picks which origin offsets apply. 0 keeps both, 1 drops the horizontal one,
                // 2 drops the vertical one and 3 drops both; any other value throws.
                switch (num4)
                {
                    case 0:
                        break;
                    case 1:
                        offsetX = 0;
                        break;
                    case 2:
                        offsetY = 0;
                        break;
                    case 3:
                        offsetX = 0;
                        offsetY = 0;
                        break;
                    default:
                        throw new Exception(StringTable.GetString2(1267915515));
                }
                // The node's start may not lie before the chosen origin; a negative relative start
                // throws.
                bool flag5 = mb.pln - offsetX < 0 || mb.plo - offsetY < 0;
                if (flag5)
                {
                    throw new ArgumentException(StringTable.GetString2(1267915495));
                }
                // num is reused here, and the tile index it held is not read again. Adding plt
                // keeps the division operands non-negative. The expression counts the plt-wide
                // cells touched by a span of plr samples. With a start of 10, plr 20 and plt 16,
                // it gives 45 / 16 - (26 / 16 - 1) = 2 - 0 = 2.
                num = mb.pln - offsetX + mb.plt;
                mb.plk.X = (num + mb.plr - 1) / mb.plt - (num / mb.plt - 1);
                num = mb.plo - offsetY + mb.plu;
                mb.plk.Y = (num + mb.pls - 1) / mb.plu - (num / mb.plu - 1);
            }
            // When TileUsed[c] is set, Level comes from wjx[0][0] minus the gap between
            // TileLevels[c] and pli. Otherwise it comes from the wjx entry at plj and plm. In both
            // cases TileOffsets[c] is added and 1 subtracted.
            bool flag6 = TileUsed[c];
            if (flag6)
            {
                mb.Level = TileOffsets[c] + (TileBlocks[c].wjx[0][0] - (TileLevels[c] - mb.pli)) - 1;
            }
            else
            {
                mb.Level = TileOffsets[c] + TileBlocks[c].wjx[mb.plj][mb.plm] - 1;
            }
        }
        else
        {
            // All four children are visited, and each is cast to ParameterSet.
            this.InitializeSubband(c, (ParameterSet)mb.Left);
            this.InitializeSubband(c, (ParameterSet)mb.Right);
            this.InitializeSubband(c, (ParameterSet)mb.Top);
            this.InitializeSubband(c, (ParameterSet)mb.Bottom);
        }
    }

    /// <summary>
    /// Implemented by the derived reader. The base class only defines the signature.
    /// </summary>
    public abstract BlockResult ComputeBlock(int signalStatus, int nextSignal, int mainIdx, ParameterSet mbHand, int code, int certifiedBits, BlockResult data);

    public abstract void SelectTile(int x, int y);

    public abstract void RefreshMap();

    /// <summary>
    /// Indexed by c in InitializeSubband. It chooses which of the two Level formulas that node
    /// uses.
    /// </summary>
    protected internal bool[] TileUsed = null;

    protected internal int[] TileOffsets = null;

    protected internal QuantizationParams[] TileBlocks = null;

    private static readonly string[][] TileNames;

    protected internal int[] TileLevels;

    /// <summary>
    /// Header count used as the length of the per-index arrays and as the upper bound checked by
    /// GetTileParameters.
    /// </summary>
    protected internal int TileCount;

    protected internal int TileIndex;

    protected internal ParameterSet[] Tiles;

    protected internal int ImageWidth;

    protected internal int ImageHeight;

    protected internal int ImageLeft;

    protected internal int ImageTop;

    protected internal int TileLeft;

    protected internal int TileTop;

    protected internal int[] TileXIndices;

    protected internal int[] TileYIndices;

    protected internal int[] TileXOffsets;

    protected internal int[] TileYOffsets;

    protected internal int TileWidth;

    protected internal int TileHeight;

    protected internal int TilesPerRow;

    protected internal int TilesPerColumn;

    protected internal int TileTotal;

    /// <summary>
    /// Current tile position. Variance, the tile-edge formulas and both Point2 helpers read it.
    /// </summary>
    protected internal int TileColumn;

    protected internal int TileRow;

    protected internal CodestreamHeader Source;

    protected internal int Channels;

    protected internal int BitsPerComponent;

    protected internal float Scale;

    protected internal float BitsPerPixel;

    protected internal DecoderSpecs Context;
}
