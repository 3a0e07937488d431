/*
 * Holds the layout state of one element and converts it to and from a stream of keyword commands.
 * ApplyCommand takes one command at a time. Most commands set a scalar field or an enum directly.
 * A few select one of six value lists, or an open group, to receive the value commands that
 * follow. A reset command returns the state to its defaults. WriteTo goes the other way: it emits
 * the reset keyword first, then the fields, the lists whose aepz() is nonzero, and the finished
 * groups. CopyFrom copies another instance field by field and rebuilds its groups under this
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Public fields are set directly by ApplyCommand and CopyFrom. Private fields are reached only
/// through their Get/Set pairs, which are also what WriteTo reads.
/// </summary>
internal sealed class ElementState : FormatBase2
{
  internal int StartIndex;
  internal int EndIndex;
  internal bool IsFlagged;
  /// <summary>
  /// Reset does not clear Priority, so its value survives a reset command.
  /// </summary>
  internal int Priority;
  /// <summary>
  /// Backing store for the Left property; set by qic.
  /// </summary>
  internal int LeftOffset;
  internal bool IsMarked;
  /// <summary>
  /// Backing store for the Height property; set by qid.
  /// </summary>
  internal int HeightValue;
  /// <summary>
  /// Column through Tier are also left untouched by Reset, so they keep their values across a reset
  /// command.
  /// </summary>
  internal int Column;
  internal int Row;
  /// <summary>
  /// This public Depth, set by qir, is separate from the private depth behind GetDepth/SetDepth,
  /// which is set by qiy; each is written under its own keyword.
  /// </summary>
  internal int Depth;
  internal int Level;
  internal int Rank;
  internal int Index;
  internal int Stage;
  internal int Tier;
  internal Direction Direction;
  internal RuleKind Rule;
  /// <summary>
  /// The group being built. It is null between groups, created on the first Group-category command,
  /// and moved into Groups when qjx arrives.
  /// </summary>
  private GroupNode currentGroup;
  /// <summary>
  /// Holds whichever of the six lists was selected by qij through qio, or null. Value-category
  /// commands go here before they are tried on currentGroup.
  /// </summary>
  private ValueList currentList;
  /// <summary>
  /// Closed groups, in the order they were closed; WriteTo emits them in this same order.
  /// </summary>
  internal List<GroupNode> Groups;
  /// <summary>
  /// The six lists are never null: Reset allocates all of them and their setters ignore null.
  /// CopyFrom and WriteTo call into them without checking.
  /// </summary>
  private ValueList header;
  private ValueList footer;
  private ValueList body;
  private ValueList leading;
  private ValueList trailing;
  private ValueList margin;
  private int width;
  private int depth;
  private int weight;
  private int shade;
  private bool isVisible;
  private Edge edge;
  /// <summary>
  /// May be negative; WriteTo keeps the sign by choosing qjf or qjg and writing the magnitude.
  /// </summary>
  private int offset;
  private Wrap wrap;
  private int spacing;
  private Justify justify;
  private Anchor3 anchor;

  internal ElementState()
  {
    // Groups must exist before Reset runs, because Reset calls Groups.Clear().
    this.Groups = new List<GroupNode>();
    Reset();
  }

  public int GetWidth()
  {
    int handle = width;
    return handle;
  }

  public void SetWidth(int value)
  {
    width = value;
  }

  public int GetDepth()
  {
    int handle = depth;
    return handle;
  }

  public void SetDepth(int value)
  {
    depth = value;
  }

  public int GetWeight()
  {
    int handle = weight;
    return handle;
  }

  public void SetWeight(int value)
  {
    weight = value;
  }

  public int GetShade()
  {
    int handle = shade;
    return handle;
  }

  public void SetShade(int value)
  {
    shade = value;
  }

  public bool GetIsVisible()
  {
    bool handle = isVisible;
    return handle;
  }

  public void SetIsVisible(bool value)
  {
    isVisible = value;
  }

  public Edge GetEdge()
  {
    Edge handle = edge;
    return handle;
  }

  public void SetEdge(Edge value)
  {
    edge = value;
  }

  public int GetOffset()
  {
    int handle = offset;
    return handle;
  }

  public void SetOffset(int value)
  {
    offset = value;
  }

  public Wrap GetWrap()
  {
    Wrap handle = wrap;
    return handle;
  }

  public void SetWrap(Wrap value)
  {
    wrap = value;
  }

  public int GetSpacing()
  {
    int handle = spacing;
    return handle;
  }

  public void SetSpacing(int value)
  {
    spacing = value;
  }

  public Justify GetJustify()
  {
    Justify handle = justify;
    return handle;
  }

  public void SetJustify(Justify value)
  {
    justify = value;
  }

  public Anchor3 GetAnchor()
  {
    Anchor3 handle = anchor;
    return handle;
  }

  public void SetAnchor(Anchor3 value)
  {
    anchor = value;
  }

  public int Left
  {
    get
    {
      int handle = LeftOffset;
      return handle;
    }
    set
    {
      LeftOffset = value;
    }
  }

  public int Height
  {
    get
    {
      int handle = HeightValue;
      return handle;
    }
    set
    {
      HeightValue = value;
    }
  }

  public ValueList GetHeader()
  {
    ValueList handle = header;
    return handle;
  }

  /// <summary>
  /// A null argument is ignored, so the list keeps its previous object and the non-null invariant
  /// holds; the same applies to the other five list setters.
  /// </summary>
  public void SetHeader(ValueList value)
  {
    if (value != null)
    {
      header = value;
    }
  }

  public ValueList GetFooter()
  {
    ValueList handle = footer;
    return handle;
  }

  public void SetFooter(ValueList value)
  {
    if (value != null)
    {
      footer = value;
    }
  }

  public ValueList GetBody()
  {
    ValueList handle = body;
    return handle;
  }

  public void SetBody(ValueList value)
  {
    if (value != null)
    {
      body = value;
    }
  }

  public ValueList GetLeading()
  {
    ValueList handle = leading;
    return handle;
  }

  public void SetLeading(ValueList value)
  {
    if (value != null)
    {
      leading = value;
    }
  }

  public ValueList GetTrailing()
  {
    ValueList handle = trailing;
    return handle;
  }

  public void SetTrailing(ValueList value)
  {
    if (value != null)
    {
      trailing = value;
    }
  }

  public ValueList GetMargin()
  {
    ValueList handle = margin;
    return handle;
  }

  public void SetMargin(ValueList value)
  {
    if (value != null)
    {
      margin = value;
    }
  }

  public Direction GetDirection()
  {
    Direction handle = this.Direction;
    return handle;
  }

  public void SetDirection(Direction value)
  {
    this.Direction = value;
  }

  /// <summary>
  /// Replaces each list with a new object instead of emptying it. A list obtained earlier through a
  /// getter keeps its contents but is no longer attached to this state. Also drops any unfinished
  /// group and any list selection.
  /// </summary>
  private void Reset()
  {
    this.header = new ValueList();
    this.footer = new ValueList();
    this.body = new ValueList();
    this.leading = new ValueList();
    this.trailing = new ValueList();
    this.margin = new ValueList();
    HeightValue = 0;
    LeftOffset = 0;
    this.StartIndex = 0;
    this.EndIndex = 0;
    this.IsFlagged = false;
    this.IsMarked = false;
    this.Rule = default(RuleKind);
    // Left is the default direction, which WriteTo emits as qie.
    this.Direction = Direction.Left;
    SetWidth(0);
    SetDepth(0);
    SetWeight(0);
    SetShade(0);
    SetIsVisible(false);
    SetEdge(Edge.None);
    SetOffset(0);
    SetWrap(Wrap.None);
    SetSpacing(0);
    SetJustify(Justify.None);
    SetAnchor(Anchor3.None);
    this.Groups.Clear();
    this.currentGroup = null;
    this.currentList = null;
  }

  /// <summary>
  /// A null source leaves this instance unchanged. currentGroup and currentList are not copied, so
  /// a group or list selection already in progress here stays in effect.
  /// </summary>
  public void CopyFrom(ElementState source)
  {
    if (source == null)
    {
      return;
    }
    // Groups are rebuilt rather than shared: each new GroupNode is created with this instance as
    // its owner and then filled from the source group via iic.
    this.Groups.Clear();
    for (int num = 0; num < source.Groups.Count; num++)
    {
      GroupNode item = new GroupNode(this);
      item.iic(source.Groups[num]);
      this.Groups.Add(item);
    }
    // Each list is filled in place through aepz, so list references already handed out by the
    // getters remain attached.
    this.header.aepz(source.header);
    this.footer.aepz(source.footer);
    this.body.aepz(source.body);
    this.leading.aepz(source.leading);
    this.trailing.aepz(source.trailing);
    this.margin.aepz(source.margin);
    this.StartIndex = source.StartIndex;
    this.EndIndex = source.EndIndex;
    this.IsFlagged = source.IsFlagged;
    this.Priority = source.Priority;
    this.IsMarked = source.IsMarked;
    this.HeightValue = source.HeightValue;
    this.LeftOffset = source.LeftOffset;
    this.Direction = source.Direction;
    this.Column = source.Column;
    this.Row = source.Row;
    this.Depth = source.Depth;
    this.Level = source.Level;
    this.Rank = source.Rank;
    this.Index = source.Index;
    this.Stage = source.Stage;
    this.Tier = source.Tier;
    this.Rule = source.Rule;
    SetWidth(source.GetWidth());
    SetDepth(source.GetDepth());
    SetWeight(source.GetWeight());
    SetShade(source.GetShade());
    SetIsVisible(source.GetIsVisible());
    SetEdge(source.GetEdge());
    SetOffset(source.GetOffset());
    SetWrap(source.GetWrap());
    SetSpacing(source.GetSpacing());
    SetJustify(source.GetJustify());
    SetAnchor(source.GetAnchor());
  }

  /// <summary>
  /// Dispatches one command. For keyword-only options such as the direction, edge, wrap, justify
  /// and anchor keywords, and qhz, qib and qjb, the value argument is ignored. A Value-category
  /// command arriving with no selected list and no open group is dropped.
  /// </summary>
  internal void ApplyCommand(CommandSink sink, ConfigOption option, int value)
  {
    if (option == ConfigOption.qhu || option == ConfigOption.qhv)
    {
      this.Reset();
      // Besides clearing the element, a reset sets row to 1 on the object returned by sink.akvf().
      sink.akvf().row = 1;
      return;
    }
    if (option.GetCategory() == DataType.Group)
    {
      if (this.currentGroup == null)
      {
        this.currentGroup = new GroupNode(this);
      }
      // Clearing the list selection means value commands after any group command go to the group,
      // not to a list selected earlier.
      this.currentList = null;
      this.currentGroup.iic(sink, option, value);
      // qjx is passed to the group first and only then closes it. The next Group-category command
      // starts a fresh GroupNode.
      if (option == ConfigOption.qjx)
      {
        this.Groups.Add(this.currentGroup);
        this.currentGroup = null;
        return;
      }
      return;
    }
    else if (option.GetCategory() == DataType.Value)
    {
      // A selected list takes precedence over an open group. Because of the else-if chain,
      // Value-category options never reach the branches below.
      if (this.currentList != null)
      {
        this.currentList.aepz(sink, option, value);
        return;
      }
      if (this.currentGroup != null)
      {
        this.currentGroup.iic(sink, option, value);
        return;
      }
    }
    else if (option == ConfigOption.qij)
    {
      // The selection lasts until another list selector, a Group-category command, or a reset.
      this.currentList = this.header;
      return;
    }
    else if (option == ConfigOption.qik)
    {
      this.currentList = this.footer;
      return;
    }
    else if (option == ConfigOption.qil)
    {
      this.currentList = this.body;
      return;
    }
    else if (option == ConfigOption.qim)
    {
      this.currentList = this.leading;
      return;
    }
    else if (option == ConfigOption.qin)
    {
      this.currentList = this.trailing;
      return;
    }
    else if (option == ConfigOption.qio)
    {
      this.currentList = this.margin;
      return;
    }
    else if (option == ConfigOption.qhx)
    {
      this.StartIndex = value;
      return;
    }
    else if (option == ConfigOption.qhy)
    {
      this.EndIndex = value;
      return;
    }
    else if (option == ConfigOption.qhz)
    {
      // qhz can only set the flag; only Reset clears it again. qib and qjb behave the same way for
      // IsMarked and the visible flag.
      this.IsFlagged = true;
      return;
    }
    else if (option == ConfigOption.qia)
    {
      this.Priority = value;
      return;
    }
    else if (option == ConfigOption.qib)
    {
      this.IsMarked = true;
      return;
    }
    else if (option == ConfigOption.qic)
    {
      this.LeftOffset = value;
      return;
    }
    else if (option == ConfigOption.qid)
    {
      this.HeightValue = value;
      return;
    }
    else if (option == ConfigOption.qig || option == ConfigOption.qie || option == ConfigOption.qif)
    {
      // Each of the three direction keywords carries its Direction value as the option's default
      // value, so the keyword alone picks the direction.
      this.Direction = (Direction)option.GetDefaultValue();
      return;
    }
    else if (option == ConfigOption.qip)
    {
      this.Column = value;
      return;
    }
    else if (option == ConfigOption.qiq)
    {
      this.Row = value;
      return;
    }
    else if (option == ConfigOption.qir)
    {
      this.Depth = value;
      return;
    }
    else if (option == ConfigOption.qis)
    {
      this.Level = value;
      return;
    }
    else if (option == ConfigOption.qit)
    {
      this.Rank = value;
      return;
    }
    else if (option == ConfigOption.qiu)
    {
      this.Index = value;
      return;
    }
    else if (option == ConfigOption.qiv)
    {
      this.Stage = value;
      return;
    }
    else if (option == ConfigOption.qiw)
    {
      this.Tier = value;
      return;
    }
    else if (option == ConfigOption.qix)
    {
      SetWidth(value);
      return;
    }
    else if (option == ConfigOption.qiy)
    {
      SetDepth(value);
      return;
    }
    else if (option == ConfigOption.qiz)
    {
      SetWeight(value);
      return;
    }
    else if (option == ConfigOption.qja)
    {
      SetShade(value);
      return;
    }
    else if (option == ConfigOption.qjb)
    {
      SetIsVisible(true);
      return;
    }
    else if (option == ConfigOption.qjc || option == ConfigOption.qjd || option == ConfigOption.qje)
    {
      SetEdge((Edge)option.GetDefaultValue());
      return;
    }
    else if (option == ConfigOption.qjf)
    {
      SetOffset(value);
      return;
    }
    else if (option == ConfigOption.qjg)
    {
      // The stored value is negated: qjg with 5 leaves offset at -5, which WriteTo turns back into
      // qjg 5.
      SetOffset(-value);
      return;
    }
    else if (option == ConfigOption.qjh || option == ConfigOption.qji || option == ConfigOption.qjj || option == ConfigOption.qjk || option == ConfigOption.qjl)
    {
      SetWrap((Wrap)option.GetDefaultValue());
      return;
    }
    else if (option == ConfigOption.qjm)
    {
      SetSpacing(value);
      return;
    }
    else if (option == ConfigOption.qjn)
    {
      // Same sign scheme as the offset: qjn with 3 stores spacing -3.
      SetSpacing(-value);
      return;
    }
    else if (option == ConfigOption.qjo || option == ConfigOption.qjp || option == ConfigOption.qjq || option == ConfigOption.qjr || option == ConfigOption.qjs || option == ConfigOption.qjt)
    {
      SetJustify((Justify)option.GetDefaultValue());
      return;
    }
    else if (option == ConfigOption.qju || option == ConfigOption.qjv || option == ConfigOption.qjw)
    {
      SetAnchor((Anchor3)option.GetDefaultValue());
      return;
    }
    else if (option == ConfigOption.qii || option == ConfigOption.qih)
    {
      this.Rule = (RuleKind)option.GetDefaultValue();
    }
  }

  /// <summary>
  /// The output starts with qhu, so a reader that feeds it to ApplyCommand resets before applying
  /// the fields. The Reset on sink.akvg() is called after that keyword has been appended.
  /// </summary>
  internal override void WriteTo(CommandSink sink, StringBuilder builder)
  {
    ConfigOption.qhu.AppendTo(builder);
    sink.akvg().Reset();
    ConfigOption.qhx.AppendTo(builder, this.StartIndex);
    ConfigOption.qhy.AppendTo(builder, this.EndIndex);
    ConfigOption.qia.AppendTo(builder, this.Priority, true);
    switch (this.Direction)
    {
      case Direction.Right:
        ConfigOption.qif.AppendTo(builder);
        break;
      case Direction.Center:
        ConfigOption.qig.AppendTo(builder);
        break;
      case Direction.Left:
        ConfigOption.qie.AppendTo(builder);
        break;
    }
    // Rule is written only as a boolean on qih that says whether it equals RuleKind.Auto.
    ConfigOption.qih.AppendTo(builder, this.Rule == RuleKind.Auto);
    ConfigOption.qic.AppendTo(builder, this.LeftOffset);
    ConfigOption.qid.AppendTo(builder, this.HeightValue);
    ConfigOption.qib.AppendTo(builder, this.IsMarked);
    ConfigOption.qhz.AppendTo(builder, this.IsFlagged);
    ConfigOption.qix.AppendTo(builder, GetWidth());
    ConfigOption.qiy.AppendTo(builder, GetDepth());
    ConfigOption.qiz.AppendTo(builder, GetWeight());
    ConfigOption.qja.AppendTo(builder, GetShade());
    ConfigOption.qjb.AppendTo(builder, GetIsVisible());
    // Edge values other than Page and Margin, None included, write no keyword.
    switch (GetEdge())
    {
      case Edge.Page:
        ConfigOption.qjd.AppendTo(builder);
        break;
      case Edge.Margin:
        ConfigOption.qje.AppendTo(builder);
        break;
    }
    // An offset of -5 fails this test and is written as qjg with 5; 0 and above go out under qjf
    // unchanged.
    if (GetOffset() >= 0)
    {
      ConfigOption.qjf.AppendTo(builder, GetOffset());
    }
    else
    {
      ConfigOption.qjg.AppendTo(builder, -GetOffset());
    }
    // Wrap values with no matching keyword, None included, write no keyword.
    switch (GetWrap())
    {
      case Wrap.Left:
        ConfigOption.qjh.AppendTo(builder);
        break;
      case Wrap.Center:
        ConfigOption.qji.AppendTo(builder);
        break;
      case Wrap.Inside:
        ConfigOption.qjk.AppendTo(builder);
        break;
      case Wrap.Outside:
        ConfigOption.qjl.AppendTo(builder);
        break;
      default:
        // qjj has no case label of its own; its Wrap value is read from qjj's default value and
        // matched here.
        if (GetWrap() == (Wrap)ConfigOption.qjj.GetDefaultValue())
        {
          ConfigOption.qjj.AppendTo(builder);
        }
        break;
    }
    if (GetSpacing() >= 0)
    {
      ConfigOption.qjm.AppendTo(builder, GetSpacing());
    }
    else
    {
      ConfigOption.qjn.AppendTo(builder, -GetSpacing());
    }
    switch (GetJustify())
    {
      case Justify.Top:
        ConfigOption.qjo.AppendTo(builder);
        break;
      case Justify.Center:
        ConfigOption.qjp.AppendTo(builder);
        break;
      case Justify.Bottom:
        ConfigOption.qjq.AppendTo(builder);
        break;
      case Justify.Inline:
        ConfigOption.qjr.AppendTo(builder);
        break;
      case Justify.Inside:
        ConfigOption.qjs.AppendTo(builder);
        break;
      default:
        // Like qjj for wrap: the sixth justify keyword is matched through qjt's default value
        // rather than a case label.
        if (GetJustify() == (Justify)ConfigOption.qjt.GetDefaultValue())
        {
          ConfigOption.qjt.AppendTo(builder);
        }
        break;
    }
    // Anchor values other than Page and Paragraph write no keyword.
    switch (GetAnchor())
    {
      case Anchor3.Page:
        ConfigOption.qjv.AppendTo(builder);
        break;
      case Anchor3.Paragraph:
        ConfigOption.qjw.AppendTo(builder);
        break;
    }
    // The selector keyword comes just before the list's contents, so a reader routes those values
    // into the header list. A list is skipped entirely when its aepz() is zero.
    if (this.header.aepz() != 0)
    {
      ConfigOption.qij.AppendTo(builder);
      this.header.WriteTo(sink, builder);
    }
    if (this.footer.aepz() != 0)
    {
      ConfigOption.qik.AppendTo(builder);
      this.footer.WriteTo(sink, builder);
    }
    if (this.body.aepz() != 0)
    {
      ConfigOption.qil.AppendTo(builder);
      this.body.WriteTo(sink, builder);
    }
    if (this.leading.aepz() != 0)
    {
      ConfigOption.qim.AppendTo(builder);
      this.leading.WriteTo(sink, builder);
    }
    if (this.trailing.aepz() != 0)
    {
      ConfigOption.qin.AppendTo(builder);
      this.trailing.WriteTo(sink, builder);
    }
    if (this.margin.aepz() != 0)
    {
      ConfigOption.qio.AppendTo(builder);
      this.margin.WriteTo(sink, builder);
    }
    // Column through Tier are always written, including when they are zero.
    ConfigOption.qip.AppendTo(builder, this.Column);
    ConfigOption.qiq.AppendTo(builder, this.Row);
    ConfigOption.qir.AppendTo(builder, this.Depth);
    ConfigOption.qis.AppendTo(builder, this.Level);
    ConfigOption.qit.AppendTo(builder, this.Rank);
    ConfigOption.qiu.AppendTo(builder, this.Index);
    ConfigOption.qiv.AppendTo(builder, this.Stage);
    ConfigOption.qiw.AppendTo(builder, this.Tier);
    // Groups come last, and each writes its own commands through iic(sink, builder).
    foreach (GroupNode group in this.Groups)
    {
      group.iic(sink, builder);
    }
  }
}
