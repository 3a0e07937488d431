using System.Collections.Generic;

/// <summary>
/// The marker segments of a JPEG 2000 codestream's headers as they were read: for each, its
/// marker, the tile whose tile-part header holds it (-1 for the main header), its position and
/// its length.
/// </summary>
internal sealed class HeaderSegments
{
    public struct Segment
    {
        public int Marker;
        public int Tile;
        public int Position;
        public int Length;
    }

    public readonly List<Segment> Segments = new List<Segment>();

    public void Add(int marker, int tile, int position, int length)
    {
        Segment segment;
        segment.Marker = marker;
        segment.Tile = tile;
        segment.Position = position;
        segment.Length = length;
        Segments.Add(segment);
    }
}
