/*
 * Decodes the packets of JPEG 2000 tiles into per-code-block pieces of coded data. The constructor
 * copies the bytes after the main header and splits them into tile-parts. It applies each
 * tile-part header's segments to the shared options, then selects tile 0. SelectTile and
 * RefreshMap compute each component's tile geometry and build precincts with their code-blocks.
 * They then order the tile's packets by its progression and read their headers and bodies.
 * ComputeBlock joins a code-block's pieces for a layer range, and it can only see blocks of the
 * tile most recently selected, because bandBlocks is rebuilt on every selection.
 */
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Reads the tile-parts of a JPEG 2000 codestream and decodes the packets of a tile
/// (ISO/IEC 15444-1 B.9-B.12): their headers (inclusion and zero bit-plane tag trees, coding
/// passes, lengths) and bodies, so that each code-block's coded data is at hand by layer.
/// Progression order changes and packed packet headers are not read.
/// </summary>
internal sealed class CodestreamReader : TileGridLayout
{
    /// <summary>
    /// Holds the bytes from TilePartsStart to CodestreamEnd. Positions in it are relative, so
    /// dataStart is added back wherever a codestream position is reported.
    /// </summary>
    private readonly byte[] data;
    private readonly int dataStart;
    /// <summary>
    /// For each tile, the bodies of its tile-parts in stream order, which ReadPackets joins back
    /// together.
    /// </summary>
    private readonly List<byte[]>[] tileBodies;
    private readonly HeaderSegments info;
    /// <summary>
    /// For each band of the current tile, its code-blocks indexed [row, column] from the band's
    /// first code-block. It is cleared by SelectTile, filled by MakeBand and read by ComputeBlock.
    /// </summary>
    private readonly Dictionary<SubbandNode, CodeBlock[,]> bandBlocks = new Dictionary<SubbandNode, CodeBlock[,]>();
    private int layerCount;
    /// <summary>
    /// The code-block style that IsTerminated tests. It must be set for the right component before
    /// IsTerminated is called, and ReadPackets and IsTerminatedFor both set it.
    /// </summary>
    private int codeBlockStyle;

    /// <summary>
    /// Reads the tile-parts that follow the main header of src from stem; reportHeaders asks
    /// that the tile-part header segments be added to info too.
    /// </summary>
    public CodestreamReader(CodestreamHeader src, IStreamCodec stem, DecoderSpecs specs, ParameterList options, bool reportHeaders, HeaderSegments info)
        : base(src, specs)
    {
        this.info = reportHeaders ? info : null;
        dataStart = src.TilePartsStart;
        data = new byte[src.CodestreamEnd - dataStart];
        stem.Write(dataStart);
        stem.WriteBlock(data, 0, data.Length);
        tileBodies = new List<byte[]>[TileTotal];
        for (int t = 0; t < TileTotal; t++)
        {
            tileBodies[t] = new List<byte[]>();
        }
        // Must precede SelectTile, because tile-part headers change the per-tile options that
        // SelectTile reads.
        ReadTileParts();
        BitsPerComponent = data.Length;
        Channels = data.Length;
        Scale = BitRate();
        // Selecting tile 0 here decodes its packets, so ComputeBlock works as soon as construction
        // ends.
        SelectTile(0, 0);
    }

    private int U16(int position)
    {
        return (data[position] << 8) | data[position + 1];
    }

    private void ReadTileParts()
    {
        int position = 0;
        while (position + 2 <= data.Length)
        {
            int marker = U16(position);
            if (marker == CodestreamHeader.MarkerEoc)
            {
                break;
            }
            if (marker != CodestreamHeader.MarkerSot)
            {
                throw new MatrixException("tile-part expected");
            }
            // SOT segment contents: Lsot at +2, the tile index Isot at +4, and the 32-bit Psot at
            // +6, which is the tile-part length counted from the SOT marker itself.
            int tile = U16(position + 4);
            long length = ((long)U16(position + 6) << 16) | (uint)U16(position + 8);
            // A Psot of 0 means the tile-part runs to the end of the codestream, minus a closing
            // EOC. With 1000 bytes ending in FF D9, end is 998. Any other length is clamped to the
            // data.
            int end = length == 0 ? data.Length - (U16(data.Length - 2) == CodestreamHeader.MarkerEoc ? 2 : 0) : (int)Math.Min(data.Length, position + length);
            if (tile >= TileTotal)
            {
                throw new MatrixException("tile index out of range");
            }
            // Skips the SOT marker segment so that p lands on the first tile-part header segment.
            int p = position + 2 + U16(position + 2);
            // Each segment is applied for this tile. The offset p + 4 skips marker and length, and
            // segment - 2 leaves out the two length bytes.
            while (U16(p) != CodestreamHeader.MarkerSod)
            {
                int segment = U16(p + 2);
                if (info != null)
                {
                    info.Add(U16(p), tile, dataStart + p, segment);
                }
                Source.ApplySegment(U16(p), data, p + 4, segment - 2, tile);
                p += 2 + segment;
            }
            p += 2;
            // A header that runs past end leaves an empty body rather than a negative length.
            byte[] body = new byte[Math.Max(0, end - p)];
            Array.Copy(data, p, body, 0, body.Length);
            tileBodies[tile].Add(body);
            position = end;
        }
    }

    public override void SelectTile(int x, int y)
    {
        if (x < 0 || y < 0 || x >= TilesPerRow || y >= TilesPerColumn)
        {
            throw new ArgumentException();
        }
        TileColumn = x;
        TileRow = y;
        int t = Variance();
        // The tile's rectangle on the reference grid, clipped to the image. Example: TileLeft 0,
        // TileWidth 512, x 1, ImageLeft 100 and ImageWidth 900 give tx0 512 and tx1 1000.
        int tx0 = Math.Max(TileLeft + x * TileWidth, ImageLeft);
        int ty0 = Math.Max(TileTop + y * TileHeight, ImageTop);
        int tx1 = Math.Min(TileLeft + (x + 1) * TileWidth, ImageLeft + ImageWidth);
        int ty1 = Math.Min(TileTop + (y + 1) * TileHeight, ImageTop + ImageHeight);
        Tiles = new ParameterSet[TileCount];
        TileLevels = new int[TileCount];
        TileUsed = new bool[TileCount];
        TileOffsets = new int[TileCount];
        TileBlocks = new QuantizationParams[TileCount];
        bandBlocks.Clear();
        for (int c = 0; c < TileCount; c++)
        {
            int sx = Source.oic(c);
            int sy = Source.oid(c);
            // Component coordinates are the reference-grid ones divided by the subsampling and
            // rounded up. tx0 512 with sx 2 gives 256, and the tile width is ceil(tx1 / sx) - cx0.
            int cx0 = CeilDiv(tx0, sx);
            int cy0 = CeilDiv(ty0, sy);
            TileXOffsets[c] = cx0;
            TileYOffsets[c] = cy0;
            TileXIndices[c] = cx0 - CeilDiv(ImageLeft, sx);
            TileYIndices[c] = cy0 - CeilDiv(ImageTop, sy);
            TileLevels[c] = (int)Context.aetg.__nbd73bbb574f5140f0b3a4c28(t, c);
            TileUsed[c] = (bool)Context.Derived.__nbd73bbb574f5140f0b3a4c28(t, c);
            TileOffsets[c] = (int)Context.GuardBits.__nbd73bbb574f5140f0b3a4c28(t, c);
            TileBlocks[c] = (QuantizationParams)Context.Quantization.__nbd73bbb574f5140f0b3a4c28(t, c);
            Tiles[c] = new ParameterSet(CeilDiv(tx1, sx) - cx0, CeilDiv(ty1, sy) - cy0, cx0, cy0, TileLevels[c],
                Context.aetf.GetPrimaryRow(t, c), Context.aetf.GetSecondaryRow(t, c));
            InitializeSubband(c, Tiles[c]);
        }
        layerCount = (int)Context.Layers.__n53d36e870937ed7c116eaf18(t);
        // Runs after the loop because ReadPackets relies on Tiles and TileLevels being set for
        // every component.
        ReadPackets(t, tx0, ty0, tx1, ty1);
    }

    /// <summary>
    /// Steps through tiles in raster order: along the row, then to the start of the next row. It
    /// throws once the last tile is current.
    /// </summary>
    public override void RefreshMap()
    {
        if (TileColumn == TilesPerRow - 1 && TileRow == TilesPerColumn - 1)
        {
            throw new InvalidOperationException();
        }
        if (TileColumn < TilesPerRow - 1)
        {
            SelectTile(TileColumn + 1, TileRow);
        }
        else
        {
            SelectTile(0, TileRow + 1);
        }
    }

    private static int CeilDiv(int a, int b)
    {
        // Widened to long so that a + b - 1 cannot overflow. CeilDiv(5, 2) is 3.
        return (int)(((long)a + b - 1) / b);
    }

    private static int CeilDiv(int a, long b)
    {
        return (int)((a + b - 1) / b);
    }

    /// <summary>Decodes every packet of tile t, in its progression order, until the data ends.</summary>
    private void ReadPackets(int t, int tx0, int ty0, int tx1, int ty1)
    {
        // Precincts are listed by component, then resolution. A precinct's list index i is then
        // carried in each packet key.
        List<Precinct> precincts = new List<Precinct>();
        for (int c = 0; c < TileCount; c++)
        {
            for (int r = 0; r <= TileLevels[c]; r++)
            {
                AddPrecincts(precincts, t, c, r, tx0, ty0);
            }
        }
        // Orders 0 to 4 are LRCP, RLCP, RPCL, PCRL and CPRL. Their keys sort by layer, resolution,
        // component and position in those nestings, with X and Y on the reference grid.
        int order = (int)Context.Progressions.__n53d36e870937ed7c116eaf18(t);
        List<long[]> packets = new List<long[]>();
        for (int i = 0; i < precincts.Count; i++)
        {
            Precinct p = precincts[i];
            for (int l = 0; l < layerCount; l++)
            {
                long[] key;
                switch (order)
                {
                    case 0: key = new long[] { l, p.Resolution, p.Component, p.Index }; break;
                    case 1: key = new long[] { p.Resolution, l, p.Component, p.Index }; break;
                    case 2: key = new long[] { p.Resolution, p.Y, p.X, p.Component, l }; break;
                    case 3: key = new long[] { p.Y, p.X, p.Component, p.Resolution, l }; break;
                    case 4: key = new long[] { p.Component, p.Y, p.X, p.Resolution, l }; break;
                    default: throw new MatrixException("unknown progression order");
                }
                // Appending i and l keeps every key distinct. This fixes the result of List.Sort,
                // which is not stable, and lets each packet find its precinct and layer after
                // sorting.
                long[] packet = new long[key.Length + 2];
                Array.Copy(key, packet, key.Length);
                packet[key.Length] = i;
                packet[key.Length + 1] = l;
                packets.Add(packet);
            }
        }
        packets.Sort(CompareKeys);
        int size = 0;
        foreach (byte[] body in tileBodies[t])
        {
            size += body.Length;
        }
        // The tile's tile-part bodies are joined in stream order, and packets are read from this
        // one buffer.
        byte[] tileData = new byte[size];
        size = 0;
        foreach (byte[] body in tileBodies[t])
        {
            Array.Copy(body, 0, tileData, size, body.Length);
            size += body.Length;
        }
        bool sop = (bool)Context.Sop.__n53d36e870937ed7c116eaf18(t);
        bool eph = (bool)Context.Eph.__n53d36e870937ed7c116eaf18(t);
        int position = 0;
        try
        {
            foreach (long[] packet in packets)
            {
                // When the data runs out, the remaining packets are skipped and their code-blocks
                // keep only what earlier layers gave.
                if (position >= tileData.Length)
                {
                    break;
                }
                Precinct p = precincts[(int)packet[packet.Length - 2]];
                // Set per packet, since IsTerminated inside ReadPacket needs the style of this
                // precinct's component.
                codeBlockStyle = (int)Context.CodeBlockStyles.__nbd73bbb574f5140f0b3a4c28(t, p.Component);
                position = ReadPacket(tileData, position, p, (int)packet[packet.Length - 1], sop, eph);
            }
        }
        catch (EndOfStreamException)
        {
            // A codestream may end before its last packets: what was read is kept.
        }
    }

    private static int CompareKeys(long[] a, long[] b)
    {
        // Lexicographic order. All keys of one tile share a length because the progression order
        // is fixed per tile.
        for (int i = 0; i < a.Length; i++)
        {
            int compare = a[i].CompareTo(b[i]);
            if (compare != 0)
            {
                return compare;
            }
        }
        return 0;
    }

    /// <summary>The precincts of resolution r of component c, with their code-blocks.</summary>
    private void AddPrecincts(List<Precinct> precincts, int t, int c, int r, int tx0, int ty0)
    {
        ParameterSet root = Tiles[c];
        int levels = TileLevels[c];
        // Resolution r has coordinates ceil(x / 2^(levels - r)). With 5 levels, r 5 has scale 1
        // and r 0 has scale 32.
        long scale = 1L << (levels - r);
        int rx0 = CeilDiv(root.pln, scale);
        int ry0 = CeilDiv(root.plo, scale);
        int rx1 = CeilDiv(root.pln + root.plr, scale);
        int ry1 = CeilDiv(root.plo + root.pls, scale);
        // An empty resolution gets no precincts and therefore no packets.
        if (rx0 == rx1 || ry0 == ry1)
        {
            return;
        }
        int ppx = IntMath.aeuf(Context.aetn.__naf61f181a85f8c22a76530a6(t, c, r));
        int ppy = IntMath.aeuf(Context.aetn.__nad1d822ec11cd24d51a3bb75(t, c, r));
        // ppx and ppy are exponents, so precincts are 2^ppx by 2^ppy. With rx0 10, rx1 100 and ppx
        // 5, kx runs from 0 to 3, which is 4 precincts across.
        int kx0 = rx0 >> ppx;
        int ky0 = ry0 >> ppy;
        int kx1 = CeilDiv(rx1, 1L << ppx);
        int ky1 = CeilDiv(ry1, 1L << ppy);
        // Above resolution 0 a band is half the resolution's size, so its share of a precinct uses
        // an exponent one smaller.
        int bandPpx = r == 0 ? ppx : ppx - 1;
        int bandPpy = r == 0 ? ppy : ppy - 1;
        List<ParameterSet> bands = new List<ParameterSet>();
        CollectBands(root, r, bands);
        // Sorted by plm, which sets the order in which a packet header and body visit the bands.
        bands.Sort((a, b) => a.plm.CompareTo(b.plm));
        foreach (ParameterSet band in bands)
        {
            // Checked only for bands that have code-blocks across. Any band whose code-block is
            // larger than its precinct share is rejected.
            if (band.plk.X > 0 && (band.plt > 1 << bandPpx || band.plu > 1 << bandPpy))
            {
                throw new MatrixException("code-blocks larger than precincts");
            }
            bandBlocks[band] = new CodeBlock[band.plk.Y, band.plk.X];
        }
        for (int ky = ky0; ky < ky1; ky++)
        {
            for (int kx = kx0; kx < kx1; kx++)
            {
                Precinct precinct = new Precinct();
                precinct.Component = c;
                precinct.Resolution = r;
                // The raster index within this resolution, used as the last key for LRCP and RLCP.
                precinct.Index = (ky - ky0) * (kx1 - kx0) + (kx - kx0);
                // Capped at 40 so the long shift stays in range even for large exponents.
                int shiftX = Math.Min(ppx + levels - r, 40);
                int shiftY = Math.Min(ppy + levels - r, 40);
                // The precinct's position on the reference grid, kx * sx * 2^(ppx + levels - r),
                // raised to the tile origin. The position-based orders sort on this value.
                precinct.X = Math.Max(tx0, ((long)kx * Source.oic(c)) << shiftX);
                precinct.Y = Math.Max(ty0, ((long)ky * Source.oid(c)) << shiftY);
                precinct.Bands = new PrecinctBand[bands.Count];
                for (int b = 0; b < bands.Count; b++)
                {
                    // The precinct's region in band coordinates starts at kx * 2^bandPpx and spans
                    // 2^bandPpx across.
                    precinct.Bands[b] = MakeBand(bands[b], (long)kx << bandPpx, (long)ky << bandPpy, 1L << bandPpx, 1L << bandPpy);
                }
                precincts.Add(precinct);
            }
        }
    }

    private static void CollectBands(SubbandNode node, int resolution, List<ParameterSet> bands)
    {
        // Nodes with plg set are split into four children. Leaves are kept only when plj matches
        // the resolution.
        if (node.plg)
        {
            CollectBands(node.Left, resolution, bands);
            CollectBands(node.Right, resolution, bands);
            CollectBands(node.Top, resolution, bands);
            CollectBands(node.Bottom, resolution, bands);
        }
        else if (node.plj == resolution)
        {
            bands.Add((ParameterSet)node);
        }
    }

    /// <summary>The code-blocks of band that lie in the precinct region at (px, py) of size w by h.</summary>
    private PrecinctBand MakeBand(ParameterSet band, long px, long py, long w, long h)
    {
        PrecinctBand result = new PrecinctBand();
        // Intersects the precinct region with the band's extent.
        long x0 = Math.Max(px, band.pln);
        long y0 = Math.Max(py, band.plo);
        long x1 = Math.Min(px + w, band.pln + band.plr);
        long y1 = Math.Min(py + h, band.plo + band.pls);
        if (x0 >= x1 || y0 >= y1)
        {
            // Width and Height stay 0 and there are no tag trees, so ReadPacket visits nothing for
            // this band.
            result.Blocks = new CodeBlock[0];
            return result;
        }
        int cbw = band.plt;
        int cbh = band.plu;
        // The code-block grid is anchored at 0. With x0 70, x1 130 and cbw 64, gx0 is 1 and Width
        // is ceil(130 / 64) - 1 = 2.
        int gx0 = (int)(x0 / cbw);
        int gy0 = (int)(y0 / cbh);
        result.Width = (int)((x1 + cbw - 1) / cbw) - gx0;
        result.Height = (int)((y1 + cbh - 1) / cbh) - gy0;
        result.Inclusion = new TagTree(result.Width, result.Height);
        result.ZeroPlanes = new TagTree(result.Width, result.Height);
        result.Blocks = new CodeBlock[result.Width * result.Height];
        CodeBlock[,] all = bandBlocks[band];
        // firstX and firstY locate the band's first code-block, matching how ComputeBlock computes
        // gx and gy.
        int firstX = band.pln / cbw;
        int firstY = band.plo / cbh;
        for (int j = 0; j < result.Height; j++)
        {
            for (int i = 0; i < result.Width; i++)
            {
                CodeBlock block = new CodeBlock();
                result.Blocks[j * result.Width + i] = block;
                all[gy0 + j - firstY, gx0 + i - firstX] = block;
            }
        }
        return result;
    }

    /// <summary>Decodes the packet of layer l of precinct p at position; returns where it ends.</summary>
    private int ReadPacket(byte[] tileData, int position, Precinct p, int l, bool sop, bool eph)
    {
        // An SOP marker segment is 6 bytes: marker, a length of 4, and the packet number.
        if (sop && position + 1 < tileData.Length && tileData[position] == 0xFF && tileData[position + 1] == 0x91)
        {
            position += 6;
        }
        PacketBits bits = new PacketBits(tileData, position);
        List<CodeBlock> included = new List<CodeBlock>();
        List<int[]> lengths = new List<int[]>();
        List<int> passes = new List<int>();
        // A 0 first bit marks an empty packet, whose header is only aligned.
        if (bits.Bit() == 1)
        {
            foreach (PrecinctBand band in p.Bands)
            {
                for (int j = 0; j < band.Height; j++)
                {
                    for (int i = 0; i < band.Width; i++)
                    {
                        CodeBlock block = band.Blocks[j * band.Width + i];
                        bool inclusion;
                        if (!block.Included)
                        {
                            // Blocks not yet included are coded in the inclusion tag tree. A value
                            // of at most l means the block first appears in this layer.
                            inclusion = band.Inclusion.Update(j, i, l + 1, bits) <= l;
                            if (inclusion)
                            {
                                int threshold = 1;
                                int zero = band.ZeroPlanes.Update(j, i, threshold, bits);
                                // The zero bit-plane count is decoded fully by raising the
                                // threshold until the value falls below it.
                                while (zero >= threshold)
                                {
                                    zero = band.ZeroPlanes.Update(j, i, ++threshold, bits);
                                }
                                block.ZeroBitPlanes = zero;
                                block.Included = true;
                            }
                        }
                        else
                        {
                            inclusion = bits.Bit() == 1;
                        }
                        if (!inclusion)
                        {
                            continue;
                        }
                        int count = ReadPassCount(bits);
                        // Each 1 bit raises Lblock, which starts at 3, and a 0 bit ends the run.
                        while (bits.Bit() == 1)
                        {
                            block.Lblock++;
                        }
                        List<int> parts = new List<int>();
                        int pass = block.Passes;
                        int left = count;
                        // Splits the new passes at terminated passes, and each run gets its own
                        // length field. With no termination style all passes share one length;
                        // with style 0x04 each pass has its own.
                        while (left > 0)
                        {
                            int k = 0;
                            while (k < left)
                            {
                                k++;
                                if (IsTerminated(pass + k - 1))
                                {
                                    break;
                                }
                            }
                            parts.Add(bits.Bits(block.Lblock + IntMath.aeuf(k)));
                            // Each length is stored with the index of the last pass it covers.
                            // ComputeBlock uses that index to find segment ends.
                            parts.Add(pass + k - 1);
                            pass += k;
                            left -= k;
                        }
                        included.Add(block);
                        lengths.Add(parts.ToArray());
                        passes.Add(count);
                    }
                }
            }
        }
        // Bodies start at the next byte boundary, and an EPH marker there is 2 bytes.
        position = bits.Align();
        if (eph && position + 1 < tileData.Length && tileData[position] == 0xFF && tileData[position + 1] == 0x92)
        {
            position += 2;
        }
        // Bodies follow in the same order the header listed the included blocks.
        for (int b = 0; b < included.Count; b++)
        {
            int[] parts = lengths[b];
            int total = 0;
            for (int i = 0; i < parts.Length; i += 2)
            {
                total += parts[i];
            }
            if (position + total > tileData.Length)
            {
                // A truncated body is caught by ReadPackets. Blocks earlier in this packet keep
                // their pieces.
                throw new EndOfStreamException();
            }
            byte[] bytes = new byte[total];
            Array.Copy(tileData, position, bytes, 0, total);
            position += total;
            CodeBlock block = included[b];
            block.Pieces.Add(new Piece(l, passes[b], bytes, parts));
            // Passes grows across packets, so the next layer's pass indices continue from here.
            block.Passes += passes[b];
        }
        return position;
    }

    /// <summary>Whether the coding pass of that index (0: the first cleanup pass) ends a terminated segment.</summary>
    private bool IsTerminated(int pass)
    {
        if ((codeBlockStyle & 0x04) != 0)
        {
            return true;
        }
        // Pass indices run cleanup 0, significance 1, refinement 2, and so on. So pass 9 gives
        // true, 10 false, 11 true and 12 true.
        if ((codeBlockStyle & 0x01) != 0 && pass >= 9)
        {
            // The arithmetic-coding bypass: after the first four bit-planes, raw significance and
            // refinement passes end a segment, and so does each cleanup pass.
            return (pass - 1) % 3 != 0;
        }
        return false;
    }

    private static int ReadPassCount(PacketBits bits)
    {
        // Codewords: 0 is 1 pass and 10 is 2. After 11, two bits below 3 give 3 to 5. Otherwise
        // five bits below 31 give 6 to 36, else seven bits give 37 to 164. Example: 11 10 gives 5.
        if (bits.Bit() == 0)
        {
            return 1;
        }
        if (bits.Bit() == 0)
        {
            return 2;
        }
        int value = bits.Bits(2);
        if (value < 3)
        {
            return 3 + value;
        }
        value = bits.Bits(5);
        if (value < 31)
        {
            return 6 + value;
        }
        return 37 + bits.Bits(7);
    }

    /// <summary>
    /// The coded data of code-block (m, n) of band in component c of the current tile, from layer
    /// first on (count layers, or all where count is negative), in result where given.
    /// </summary>
    public override BlockResult ComputeBlock(int c, int m, int n, ParameterSet band, int first, int count, BlockResult result)
    {
        CodeBlock[,] blocks;
        // The band must belong to the tile most recently selected, and (m, n) must lie in its
        // code-block grid.
        if (!bandBlocks.TryGetValue(band, out blocks) || m < 0 || n < 0 || m >= blocks.GetLength(0) || n >= blocks.GetLength(1))
        {
            throw new ArgumentException();
        }
        // A slot in no precinct is null and yields a result with no data and no passes.
        CodeBlock block = blocks[m, n] ?? new CodeBlock();
        if (result == null)
        {
            result = new BlockResult();
        }
        int cbw = band.plt;
        int cbh = band.plu;
        // gx and gy are the block's indices in the grid anchored at 0. Its extent is clipped to
        // the band, and X and Y are shifted by plp and plq.
        int gx = band.pln / cbw + n;
        int gy = band.plo / cbh + m;
        int x0 = Math.Max(band.pln, gx * cbw);
        int y0 = Math.Max(band.plo, gy * cbh);
        result.X = band.plp + x0 - band.pln;
        result.Y = band.plq + y0 - band.plo;
        result.Width = Math.Min(band.pln + band.plr, (gx + 1) * cbw) - x0;
        result.Height = Math.Min(band.plo + band.pls, (gy + 1) * cbh) - y0;
        // A negative count selects every layer from first onward.
        int last = count < 0 ? int.MaxValue : first + count - 1;
        MemoryStream bytes = new MemoryStream();
        List<int> segments = new List<int>();
        int segment = 0;
        int passCount = 0;
        foreach (Piece piece in block.Pieces)
        {
            if (piece.Layer < first || piece.Layer > last)
            {
                continue;
            }
            bytes.Write(piece.Data, 0, piece.Data.Length);
            passCount += piece.Passes;
            for (int i = 0; i < piece.Parts.Length; i += 2)
            {
                segment += piece.Parts[i];
                // Lengths add up until a terminated pass, where one segment ends.
                if (IsTerminatedFor(c, piece.Parts[i + 1]))
                {
                    segments.Add(segment);
                    segment = 0;
                }
            }
        }
        // Trailing bytes after the last terminated pass count as a segment only if some segment
        // ended. With no terminated pass SegmentLengths stays null and the data is one segment.
        if (segment > 0 && segments.Count > 0)
        {
            segments.Add(segment);
        }
        result.Data = bytes.ToArray();
        result.Length = result.Data.Length;
        result.ZeroBitPlanes = block.ZeroBitPlanes;
        result.PassCount = passCount;
        result.FirstLayer = first;
        result.SegmentLengths = segments.Count > 0 ? segments.ToArray() : null;
        result.SegmentCount = segments.Count;
        // True only when a count was given and it stops before the last layer.
        result.Progressive = count >= 0 && last < layerCount - 1;
        return result;
    }

    private bool IsTerminatedFor(int component, int pass)
    {
        // Re-reads the component's style on each call and overwrites what ReadPackets left in
        // codeBlockStyle.
        codeBlockStyle = (int)Context.CodeBlockStyles.__nbd73bbb574f5140f0b3a4c28(Variance(), component);
        return IsTerminated(pass);
    }

    private sealed class Precinct
    {
        public int Component;
        public int Resolution;
        public int Index;
        /// <summary>
        /// Reference-grid position of the precinct, used as a key by the position-based orders.
        /// </summary>
        public long X;
        public long Y;
        public PrecinctBand[] Bands;
    }

    private sealed class PrecinctBand
    {
        public int Width;
        public int Height;
        public TagTree Inclusion;
        public TagTree ZeroPlanes;
        public CodeBlock[] Blocks;
    }

    private sealed class CodeBlock
    {
        public bool Included;
        /// <summary>
        /// Starts at 3, and packet headers only ever raise it.
        /// </summary>
        public int Lblock = 3;
        public int ZeroBitPlanes;
        /// <summary>
        /// Total passes read so far, which is also the index of the next pass.
        /// </summary>
        public int Passes;
        public readonly List<Piece> Pieces = new List<Piece>();
    }

    /// <summary>What one layer's packet gave a code-block: its bytes and, in pairs, each length read and the pass it ends at.</summary>
    private sealed class Piece
    {
        public readonly int Layer;
        public readonly int Passes;
        public readonly byte[] Data;
        public readonly int[] Parts;

        public Piece(int layer, int passes, byte[] data, int[] parts)
        {
            Layer = layer;
            Passes = passes;
            Data = data;
            Parts = parts;
        }
    }

    /// <summary>The bits of a packet header: after a 0xFF byte the next byte holds 7 bits (B.10.1).</summary>
    private sealed class PacketBits
    {
        private readonly byte[] data;
        private int position;
        private int current;
        private int left;
        private bool afterFF;

        public PacketBits(byte[] data, int position)
        {
            this.data = data;
            this.position = position;
        }

        public int Bit()
        {
            if (left == 0)
            {
                if (position >= data.Length)
                {
                    throw new EndOfStreamException();
                }
                current = data[position++];
                // After a 0xFF byte the next byte carries only its low 7 bits, and the top bit is
                // skipped.
                left = afterFF ? 7 : 8;
                afterFF = current == 0xFF;
            }
            left--;
            return (current >> left) & 1;
        }

        public int Bits(int count)
        {
            int value = 0;
            for (int i = 0; i < count; i++)
            {
                value = (value << 1) | Bit();
            }
            return value;
        }

        /// <summary>Ends the header at a byte boundary (a last 0xFF byte is followed by one more) and returns where the body starts.</summary>
        public int Align()
        {
            left = 0;
            if (afterFF)
            {
                position++;
                afterFF = false;
            }
            return position;
        }
    }

    /// <summary>A tag tree (B.10.2): each node holds the minimum of its children's values.</summary>
    private sealed class TagTree
    {
        private readonly int width;
        private readonly int levels;
        private readonly int[][] values;
        private readonly int[][] states;

        public TagTree(int width, int height)
        {
            this.width = width;
            int w = width;
            int h = height;
            List<int> sizes = new List<int>();
            sizes.Add(w * h);
            // Levels are halved, rounding up, until one node is left. 5 by 3 gives 3 by 2, then 2
            // by 1, then 1 by 1: four levels.
            while (w > 1 || h > 1)
            {
                w = (w + 1) >> 1;
                h = (h + 1) >> 1;
                sizes.Add(w * h);
            }
            levels = sizes.Count;
            values = new int[levels][];
            states = new int[levels][];
            for (int k = 0; k < levels; k++)
            {
                values[k] = new int[sizes[k]];
                states[k] = new int[sizes[k]];
                for (int i = 0; i < sizes[k]; i++)
                {
                    // int.MaxValue marks a value not yet decoded.
                    values[k][i] = int.MaxValue;
                }
            }
        }

        /// <summary>
        /// Reads what is needed to tell whether the value of leaf (m, n) is below threshold: the
        /// value where it is, else a number not below threshold.
        /// </summary>
        public int Update(int m, int n, int threshold, PacketBits bits)
        {
            // Walks from the root down to the leaf. floor carries the parent's lower bound into
            // each child's state.
            int floor = 0;
            int value = int.MaxValue;
            for (int k = levels - 1; k >= 0; k--)
            {
                // Level k is ceil(width / 2^k) nodes wide, and (m >> k, n >> k) is the ancestor of
                // leaf (m, n).
                int index = (m >> k) * ((width + (1 << k) - 1) >> k) + (n >> k);
                int state = Math.Max(states[k][index], floor);
                value = values[k][index];
                while (threshold > state)
                {
                    // While the value is unknown each bit tells it: 0 means above state, and 1
                    // means equal to state. Once the value is below state no bits are read.
                    if (value >= state)
                    {
                        if (bits.Bit() == 0)
                        {
                            state++;
                        }
                        else
                        {
                            value = state++;
                        }
                    }
                    else
                    {
                        state = threshold;
                        break;
                    }
                }
                states[k][index] = state;
                values[k][index] = value;
                floor = Math.Min(state, value);
            }
            // The leaf's value, or int.MaxValue while it is still unknown; either way it is not
            // below threshold unless it was decoded.
            return value;
        }
    }
}
