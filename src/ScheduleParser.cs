/*
 * Builds a SlotSource from a pane specification read from settings: kind names, each followed by
 * five integers, optionally grouped by tokens starting with 't'. Parsed Progression objects are
 * gathered in a list. At each group end and at the end of input they are copied to an array.
 * Before any 't' token, that array goes to the one-argument __nbd73bbb574f5140f0b3a4c28 overload;
 * after one, it goes to __n53d36e870937ed7c116eaf18 for every set flag index. A missing or empty
 * spec falls back to a single full-extent pane whose kind depends on whether a second setting is
 * present.
 */
using System;
using System.Collections;

internal sealed class ScheduleParser : SlotSource
{
  /// <summary>
  /// Accepts only kind 1; any other kind throws after the base constructor has already run.
  /// </summary>
  public ScheduleParser(int rows, int columns, byte kind)
    : base(rows, columns, kind)
  {
    bool invalid = (int) kind != 1;
    if (invalid)
    {
      throw new Exception(StringTable.GetString2(1267902384));
    }
  }

  public ScheduleParser(
    int rows,
    int columns,
    int depth,
    IntegerSpec info,
    byte kind,
    ParameterList settings)
    : base(rows, columns, kind)
  {
    int value;
    Progression[] panes;
    int paneKind;
    Progression current;
    string message;
    ArrayList list;
    byte mode;
    ByteConverter.TextReader reader;
    int field;
    string token;
    bool[] flags;
    bool readingNumbers;
    int index;
    int emptyCount;
    int row;
    int column;
    // The limit info.__n6f1c17ab2e2e146075996aaf() + 1, together with columns and depth, bounds
    // every parsed number and fills every default Progression.
    string spec = settings.Get(StringTable.GetString2(1267902339));
    paneKind = -1;
    bool noSpec = spec == null;
    // With no spec, the fallback is the name ParseKind maps to 1 when the alternative setting is
    // absent, and the name mapping to 0 when it is present; ParseKind recognises both names, so
    // the -1 check does not fire here.
    if (noSpec)
    {
      bool noAlternative = settings.Get(StringTable.GetString2(1267902334)) == null;
      if (noAlternative)
      {
        paneKind = this.ParseKind(StringTable.GetString2(1267922900));
      }
      else
      {
        paneKind = this.ParseKind(StringTable.GetString2(1267902315));
      }
      bool unknownKind = paneKind == -1;
      if (unknownKind)
      {
        message = StringTable.GetString2(1267902311) + spec + StringTable.GetString2(1267902276);
        throw new ArgumentException(message);
      }
      panes = new Progression[1];
      panes[0] = new Progression(paneKind, 0, columns, 0, info.__n6f1c17ab2e2e146075996aaf() + 1, depth);
      this.__nbd73bbb574f5140f0b3a4c28((object) panes);
      return;
    }

    // Tokenizer state: mode 0 means no 't' token has been seen yet, and mode 2 means flags from
    // the last 't' token select targets. field is the index (0 to 4) of the next number for
    // current, and readingNumbers says whether the next token must be a number.
    reader = new ByteConverter.TextReader(spec);
    mode = (byte) 0;
    flags = null;
    token = null;
    message = null;
    readingNumbers = false;
    field = 0;
    list = ArrayList.Synchronized(new ArrayList(10));
    value = 0;
    current = (Progression) null;
    while (reader.ajff())
    {
      token = reader.rdb();
      bool tableToken = token[0] == 't';
      // A 't' token closes the current group. Gathered panes are flushed using the previous
      // group's mode and flags, then the list is cleared and new flags are computed from this
      // token with jzx.
      if (tableToken)
      {
        bool hasPanes = list.Count > 0;
        if (hasPanes)
        {
          // The last pane of the group has tws, twv and twu forced to columns, depth and the upper
          // limit, replacing any values read for it.
          current.tws = columns;
          current.twv = depth;
          current.twu = info.__n6f1c17ab2e2e146075996aaf() + 1;
          panes = new Progression[list.Count];
          list.CopyTo((Array) panes);
          bool plain = (int) mode == 0;
          if (plain)
          {
            this.__nbd73bbb574f5140f0b3a4c28((object) panes);
          }
          else
          {
            bool flagged = (int) mode == 2;
            if (flagged)
            {
              // Walks flags from the highest index down, handing the same panes array to each
              // selected index.
              index = flags.Length - 1;
              while (index >= 0)
              {
                bool selected = flags[index];
                if (selected)
                {
                  this.__n53d36e870937ed7c116eaf18(index, (object) panes);
                }
                index += -1;
              }
            }
          }
        }
        list.Clear();
        field = -1;
        readingNumbers = false;
        flags = SlotSource.kae(token, jzx);
        mode = (byte) 2;
        continue;
      }
      // A pane name must be followed by five integers. Any token other than a 't' token in that
      // position, including another name, fails int.Parse and raises ArgumentException with the
      // spec text.
      if (readingNumbers)
      {
        try
        {
          value = int.Parse(token);
        }
        catch (FormatException)
        {
          throw new ArgumentException(StringTable.GetString2(1267902268) + spec);
        }
        // Fields 0 and 1 must lie in range or the parse fails. Fields 2 to 4 reject negatives but
        // clamp large values; for example, with depth 8 a value of 12 for field 2 becomes 8.
        switch (field)
        {
          case 0:
            bool outOfRange0 = value < 0 || value > info.__n6f1c17ab2e2e146075996aaf() + 1;
            if (outOfRange0)
            {
              throw new ArgumentException(StringTable.GetString2(1267900669) + value.ToString());
            }
            current.twt = value;
            break;
          case 1:
            bool outOfRange1 = value < 0 || value > columns;
            if (outOfRange1)
            {
              throw new ArgumentException(StringTable.GetString2(1267900623) + value.ToString());
            }
            current.twr = value;
            break;
          case 2:
            bool negative2 = value < 0;
            if (negative2)
            {
              throw new ArgumentException(StringTable.GetString2(1267900568) + value.ToString());
            }
            bool tooLarge2 = value > depth;
            if (tooLarge2)
            {
              value = depth;
            }
            current.twv = value;
            break;
          case 3:
            bool negative3 = value < 0;
            if (negative3)
            {
              throw new ArgumentException(StringTable.GetString2(1267900522) + value.ToString());
            }
            bool tooLarge3 = value > info.__n6f1c17ab2e2e146075996aaf() + 1;
            if (tooLarge3)
            {
              value = info.__n6f1c17ab2e2e146075996aaf() + 1;
            }
            current.twu = value;
            break;
          case 4:
            bool negative4 = value < 0;
            if (negative4)
            {
              throw new ArgumentException(StringTable.GetString2(1267900486) + value.ToString());
            }
            bool tooLarge4 = value > columns;
            if (tooLarge4)
            {
              value = columns;
            }
            current.tws = value;
            break;
        }
        // After field 4 the state returns to expecting a name, so "<name> 1 2 3 4 5 <name> 0 0 1 1
        // 1" yields two panes.
        bool moreFields = field < 4;
        if (moreFields)
        {
          ++field;
          readingNumbers = true;
        }
        else
        {
          bool lastField = field == 4;
          if (lastField)
          {
            field = 0;
            readingNumbers = false;
          }
          else
          {
            throw new Exception(StringTable.GetString2(1267900433) + spec);
          }
        }
      }
      else
      {
        // Each name starts a new full-extent Progression that the following numbers narrow; an
        // unrecognised name throws.
        paneKind = this.ParseKind(token);
        bool unknownKind = paneKind == -1;
        if (unknownKind)
        {
          message = StringTable.GetString2(1267902311) + token + StringTable.GetString2(1267902276);
          throw new ArgumentException(message);
        }
        readingNumbers = true;
        field = 0;
        bool firstPane = list.Count == 0;
        if (firstPane)
        {
          current = new Progression(paneKind, 0, columns, 0, info.__n6f1c17ab2e2e146075996aaf() + 1, depth);
        }
        else
        {
          current = new Progression(paneKind, 0, columns, 0, info.__n6f1c17ab2e2e146075996aaf() + 1, depth);
        }
        list.Add((object) current);
      }
    }

    // If nothing is pending at the end, either because the spec held no names or because a
    // trailing 't' token already flushed them, the same single default pane is used as on the
    // no-spec path.
    bool noPanes = list.Count == 0;
    if (noPanes)
    {
      bool noAlternative = settings.Get(StringTable.GetString2(1267902334)) == null;
      if (noAlternative)
      {
        paneKind = this.ParseKind(StringTable.GetString2(1267922900));
      }
      else
      {
        paneKind = this.ParseKind(StringTable.GetString2(1267902315));
      }
      bool unknownKind = paneKind == -1;
      if (unknownKind)
      {
        message = StringTable.GetString2(1267902311) + spec + StringTable.GetString2(1267902276);
        throw new ArgumentException(message);
      }
      panes = new Progression[1];
      panes[0] = new Progression(paneKind, 0, columns, 0, info.__n6f1c17ab2e2e146075996aaf() + 1, depth);
      this.__nbd73bbb574f5140f0b3a4c28((object) panes);
      return;
    }

    // Final flush, the same as the one done on a 't' token.
    current.tws = columns;
    current.twv = depth;
    current.twu = info.__n6f1c17ab2e2e146075996aaf() + 1;
    panes = new Progression[list.Count];
    list.CopyTo((Array) panes);
    bool plainMode = (int) mode == 0;
    if (plainMode)
    {
      this.__nbd73bbb574f5140f0b3a4c28((object) panes);
    }
    else
    {
      bool flaggedMode = (int) mode == 2;
      if (flaggedMode)
      {
        index = flags.Length - 1;
        while (index >= 0)
        {
          bool selected = flags[index];
          if (selected)
          {
            this.__n53d36e870937ed7c116eaf18(index, (object) panes);
          }
          index += -1;
        }
      }
    }

    // When the getter overload still returns null, jzz is scanned, and any zero cell in the rows
    // by columns area leads to the default single pane.
    bool notAssigned = this.__nbd73bbb574f5140f0b3a4c28() == null;
    if (notAssigned)
    {
      emptyCount = 0;
      row = rows - 1;
      while (row >= 0)
      {
        column = columns - 1;
        while (column >= 0)
        {
          bool empty = jzz[row][column] == 0;
          if (empty)
          {
            ++emptyCount;
          }
          column += -1;
        }
        row += -1;
      }
      bool hasEmpty = emptyCount != 0;
      if (hasEmpty)
      {
        bool noAlternative = settings.Get(StringTable.GetString2(1267902334)) == null;
        if (noAlternative)
        {
          paneKind = this.ParseKind(StringTable.GetString2(1267922900));
        }
        else
        {
          paneKind = this.ParseKind(StringTable.GetString2(1267902315));
        }
        bool unknownKind = paneKind == -1;
        if (unknownKind)
        {
          message = StringTable.GetString2(1267902311) + spec + StringTable.GetString2(1267902276);
          throw new ArgumentException(message);
        }
        panes = new Progression[1];
        panes[0] = new Progression(paneKind, 0, columns, 0, info.__n6f1c17ab2e2e146075996aaf() + 1, depth);
        this.__nbd73bbb574f5140f0b3a4c28((object) panes);
        return;
      }
      // Otherwise the result of the (0, 0) overload is passed to the one-argument overload, and
      // cell jzz[0][0] decides what is cleared.
      this.__nbd73bbb574f5140f0b3a4c28(this.__nbd73bbb574f5140f0b3a4c28(0, 0));
      byte firstCell = jzz[0][0];
      // Value 2 clears matching cells across row 0 and sets kac[0] to null. Value 1 clears
      // matching cells down column 0 and sets kab[0] to null. Value 3 clears only that cell and
      // one kad entry. Any other value leaves everything unchanged.
      switch (firstCell)
      {
        case 2:
          column = columns - 1;
          while (column >= 0)
          {
            bool matches = jzz[0][column] == 2;
            if (matches)
            {
              jzz[0][column] = (byte) 0;
            }
            column += -1;
          }
          kac[0] = null;
          break;
        case 1:
          row = rows - 1;
          while (row >= 0)
          {
            bool matches = jzz[row][0] == 1;
            if (matches)
            {
              jzz[row][0] = (byte) 0;
            }
            row += -1;
          }
          kab[0] = null;
          break;
        case 3:
          jzz[0][0] = (byte) 0;
          kad[(object) StringTable.GetString2(1267913750)] = (object) null;
          break;
      }
    }
  }

  /// <summary>
  /// Exact, case-sensitive comparison against five string-table names gives kinds 1, 0, 3, 4 and 2,
  /// in the order tested; anything else returns -1, which callers turn into an ArgumentException.
  /// </summary>
  private int ParseKind(string name)
  {
    bool isFirst = name.Equals(StringTable.GetString2(1267922900));
    int kind;
    if (isFirst)
    {
      kind = 1;
    }
    else
    {
      bool isSecond = name.Equals(StringTable.GetString2(1267902315));
      if (isSecond)
      {
        kind = 0;
      }
      else
      {
        bool isThird = name.Equals(StringTable.GetString2(1267900911));
        if (isThird)
        {
          kind = 3;
        }
        else
        {
          bool isFourth = name.Equals(StringTable.GetString2(1267900888));
          if (isFourth)
          {
            kind = 4;
          }
          else
          {
            bool isFifth = name.Equals(StringTable.GetString2(1267900873));
            if (isFifth)
            {
              kind = 2;
            }
            else
            {
              kind = -1;
            }
          }
        }
      }
    }
    return kind;
  }
}
