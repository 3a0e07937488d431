/*
 * Bundles counters, offsets, flags, text buffers and lists into one mutable object whose fields
 * callers read and write directly. The constructor gives every list and buffer a fresh instance
 * and the label an empty string, leaving integers at zero and flags false. FillNames seeds a fixed
 * list of names taken from the string table.
 */
using System.Collections;

internal sealed class ConfigState
{
    internal ArrayList Entries;
    internal int EntryCount;
    internal TextBuffer2 PrimaryBuffer;
    internal TextBuffer2 SecondaryBuffer;
    internal int OffsetA;
    internal int OffsetB;
    internal string Label;
    internal bool IsEnabled;
    internal ArrayList Names;
    internal int SizeA;
    internal int SizeB;
    internal int SizeC;
    internal int SizeD;
    internal TextBuffer2 WideBuffer;
    internal bool IsActive;
    internal TextBuffer2 NarrowBuffer;
    internal int CountA;
    internal int CountB;
    internal int CountC;
    internal int CountD;
    internal ArrayList Pending;
    internal int IndexA;
    internal OptionSet Options;
    internal ArrayList Groups;
    internal int IndexB;
    internal ArrayList Queue;
    internal int IndexC;

    internal ConfigState()
    {
        this.Label = string.Empty;
        this.PrimaryBuffer = new TextBuffer2();
        this.SecondaryBuffer = new TextBuffer2();
        this.Entries = new ArrayList();
        this.Names = new ArrayList();
        this.Pending = new ArrayList();
        this.Options = new OptionSet();
        this.Groups = new ArrayList();
        this.Queue = new ArrayList();
        // These two buffers are the only ones built with an explicit argument, 64 and 50;
        // PrimaryBuffer and SecondaryBuffer use the parameterless constructor.
        this.WideBuffer = new TextBuffer2(64);
        this.NarrowBuffer = new TextBuffer2(50);
    }

    /// <summary>
    /// Appends 22 table strings in a fixed order to the Names list of the state passed in, which
    /// need not be this one. Nothing is cleared first, so a second call on the same state adds all
    /// 22 again after the first set.
    /// </summary>
    internal void FillNames(ConfigState state)
    {
        state.Names.Add(StringTable.GetString2(1267805732));
        state.Names.Add(StringTable.GetString2(1267765153));
        state.Names.Add(StringTable.GetString2(1267805706));
        state.Names.Add(StringTable.GetString2(1267806200));
        state.Names.Add(StringTable.GetString2(1267806184));
        state.Names.Add(StringTable.GetString2(1267806175));
        state.Names.Add(StringTable.GetString2(1267820797));
        state.Names.Add(StringTable.GetString2(1267806158));
        state.Names.Add(StringTable.GetString2(1267819558));
        state.Names.Add(StringTable.GetString2(1267762623));
        state.Names.Add(StringTable.GetString2(1267767856));
        state.Names.Add(StringTable.GetString2(1267820780));
        state.Names.Add(StringTable.GetString2(1267806135));
        state.Names.Add(StringTable.GetString2(1267806105));
        state.Names.Add(StringTable.GetString2(1267806092));
        state.Names.Add(StringTable.GetString2(1267806068));
        state.Names.Add(StringTable.GetString2(1267806045));
        state.Names.Add(StringTable.GetString2(1267806023));
        state.Names.Add(StringTable.GetString2(1267805995));
        state.Names.Add(StringTable.GetString2(1267822351));
        state.Names.Add(StringTable.GetString2(1267805990));
        state.Names.Add(StringTable.GetString2(1267805963));
    }
}
