using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>How text lines up at a tab stop (or, for Clear, a stop of the style taken away).</summary>
internal enum BreakKind
{
    Left,
    Center,
    Right,
    Decimal,
    Bar,
    Clear,
    None,
    /// <summary>A kind the reader did not recognise.</summary>
    Unknown,
}

/// <summary>
/// A tab stop of a paragraph: its position in points from the paragraph's left indent and how
/// text lines up at it.
/// </summary>
internal struct Breakpoint : IEquatable<Breakpoint>
{
    private readonly double position;
    private readonly BreakKind kind;
    private readonly LeaderKind leader;

    public Breakpoint(double position, BreakKind kind)
        : this(position, kind, LeaderKind.None)
    {
    }

    /// <summary>A stop whose gap is filled with the leader's character.</summary>
    public Breakpoint(double position, BreakKind kind, LeaderKind leader)
    {
        this.position = position;
        this.kind = kind;
        this.leader = leader;
    }

    public double GetPosition()
    {
        return position;
    }

    public BreakKind GetKind()
    {
        return kind;
    }

    public LeaderKind GetLeader()
    {
        return leader;
    }

    public bool Equals(Breakpoint other)
    {
        return position == other.position && kind == other.kind && leader == other.leader;
    }

    public override bool Equals(object obj)
    {
        return obj is Breakpoint && Equals((Breakpoint)obj);
    }

    public override int GetHashCode()
    {
        return position.GetHashCode() ^ (int)kind;
    }
}

/// <summary>The tab stops of a paragraph format, kept in order of position.</summary>
internal sealed class BreakpointList
{
    private readonly List<Breakpoint> stops = new List<Breakpoint>();

    /// <summary>The stops from left to right.</summary>
    public IList<Breakpoint> nxm()
    {
        return stops.ToArray();
    }

    /// <summary>Adds a stop; a stop at the same position is replaced.</summary>
    public void nxl(Breakpoint stop)
    {
        stops.RemoveAll(item => item.GetPosition() == stop.GetPosition());
        int index = stops.FindIndex(item => item.GetPosition() > stop.GetPosition());
        stops.Insert(index < 0 ? stops.Count : index, stop);
    }

    public int Count
    {
        get { return stops.Count; }
    }

    public BreakpointList Clone()
    {
        BreakpointList copy = new BreakpointList();
        copy.stops.AddRange(stops);
        return copy;
    }

    public override bool Equals(object obj)
    {
        BreakpointList other = obj as BreakpointList;
        return other != null && stops.SequenceEqual(other.stops);
    }

    public override int GetHashCode()
    {
        return stops.Count;
    }
}
