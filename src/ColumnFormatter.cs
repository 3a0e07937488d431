/*
 * Builds the number or bullet label of one list paragraph and stores it as formatter elements. The
 * constructor advances per-template counters kept in two caller-owned maps, one for the numbering
 * before revisions and one for after, so paragraphs must be processed in document order for counts
 * to run on. It then turns the nine level counters into text through the level's pattern. When
 * revisions are visible and the number changed, it also adds a colored label for the earlier
 * numbering.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed partial class ColumnFormatter : IQueryExecutor
{
    private int[] values;
    private ElementGroup group;

    internal ColumnFormatter(ElementGroup group, Dictionary<ListTemplate, int?[]>[] counters, bool showRevisions)
    {
        // Only these element kinds are accepted in the formatter collection.
        children = new ChildElementCollection(group, new ElementKind2[]
        {
            ElementKind2.TextRange,
            ElementKind2.Tab,
            ElementKind2.Break,
            ElementKind2.FieldMark,
            ElementKind2.Symbol
        });
        this.group = group;

        ListTemplate template = group.GetListFormat().GetTemplate();
        ListLevel level = group.GetListFormat().GetLevel();
        int?[] previous = null;
        int?[] current;
        // Deleted or moved-from paragraphs advance only the before map, and inserted or moved-to
        // paragraphs advance only the after map. Unchanged paragraphs advance both, which gives
        // previous and current counters.
        if (group.IsDeleted() || group.IsMovedFrom())
        {
            current = GetCounters(counters[0]);
        }
        else if (group.IsInserted() || group.IsMovedTo())
        {
            current = GetCounters(counters[1]);
        }
        else
        {
            previous = GetCounters(counters[0]);
            current = GetCounters(counters[1]);
        }

        values = new int[9];
        // Unset slots fall back to the template level's aeed value, so all nine entries have a
        // number.
        for (int i = 0; i < 9; i++)
        {
            values[i] = current[i] ?? template.GetLevels()[i].aeed();
        }

        // A changed number, for example item 3 before and 4 after, shows both labels: the earlier
        // one underlined, then the current one, both in RGB(0, 120, 212).
        if (showRevisions && previous != null && !current.SequenceEqual(previous))
        {
            int[] previousValues = new int[9];
            for (int i = 0; i < 9; i++)
            {
                previousValues[i] = previous[i] ?? template.GetLevels()[i].aeed();
            }

            Color2 revisionColor = new Color2(0, 120, 212);

            ViewSettings deleted = level.aluw().alcc();
            deleted.SetForeColor(revisionColor);
            deleted.SetUnderline(true);
            // Marked as previous, so no trailing space or tab follows the earlier number.
            AddLabel(previousValues, deleted, true);

            ViewSettings inserted = level.aluw().alcc();
            inserted.SetForeColor(revisionColor);
            inserted.SetFontHint(FontHint.Single);
            inserted.SetUnderlineColor(revisionColor);
            AddLabel(values, inserted, false);
        }
        else
        {
            AddLabel(values, level.aluw(), false);
        }
    }

    public ChildElementCollection GetFormatters()
    {
        return children;
    }

    public IList<int> GetValues()
    {
        return values;
    }

    public ElementGroup GetContext()
    {
        return group;
    }

    DocumentModel IQueryExecutor.Prepare()
    {
        return group.squ();
    }

    internal static string ReplacePlaceholders(string pattern, string[] values)
    {
        // values needs at least nine entries. Each placeholder made of the table string and a
        // digit from 1 to 9 is replaced by the entry at that digit minus one.
        for (int i = 0; i < 9; i++)
        {
            pattern = pattern.Replace(StringTable.GetString2(1267765126) + (i + 1).ToString(), values[i]);
        }
        return pattern;
    }

    private int?[] GetCounters(Dictionary<ListTemplate, int?[]> map)
    {
        ListTemplate template = group.GetListFormat().GetTemplate();
        int levelIndex = group.GetListFormat().GetLevelNumber();
        ListLevel level = group.GetListFormat().GetLevel();

        int?[] counters;
        // The array stored in the map is changed in place, so the count carries over to the next
        // paragraph that uses the same template.
        if (!map.TryGetValue(template, out counters))
        {
            counters = new int?[9];
            map.Add(template, counters);
        }

        // Levels above this one that were never set get their aeed values, so a nested item that
        // comes first still shows its parent numbers.
        for (int i = 0; i < levelIndex; i++)
        {
            if (!counters[i].HasValue)
            {
                counters[i] = template.GetLevels()[i].aeed();
            }
        }

        // A deeper level is reset to null when its aeee value is nonzero and lies from this
        // level's number (index plus 1) up to that level's own number minus one. For example, at
        // index 0, level index 2 with aeee 1 is reset.
        for (int i = levelIndex + 1; i < 9; i++)
        {
            int restartLevel = template.GetLevels()[i].aeee();
            if (restartLevel != 0 && restartLevel >= levelIndex + 1 && restartLevel < i + 1)
            {
                counters[i] = null;
            }
        }

        // An existing count goes up by one, for example 4 to 5. If the level override has a start
        // value, or this is the first use, the level's aeed value is taken instead.
        if (counters[levelIndex].HasValue && !level.GetOverride().StartValue.HasValue)
        {
            counters[levelIndex] = counters[levelIndex].Value + 1;
        }
        else
        {
            counters[levelIndex] = level.aeed();
        }
        return counters;
    }

    private void AddLabel(int[] numbers, ViewSettings settings, bool isPrevious)
    {
        ListLevel level = group.GetListFormat().GetLevel();
        ViewSettings format = settings.alcc();
        BulletKind kind = level.alvc();
        format.SetUnderlineColor(settings.alcl());
        format.SetFontHint(settings.alcb());
        format.SetHighlightColor(settings.alcd());
        // Bullet and no-number kinds also take the fore color and font name from the given
        // settings.
        if (kind == BulletKind.Bullet || kind == BulletKind.None)
        {
            format.SetForeColor(settings.albv());
            format.SetFontName(settings.GetFontName());
        }

        // Legal numbering makes every roman, ordinal and text kind print plain decimal digits.
        bool legal = level.IsLegal();
        string text = null;
        bool hasLabel = true;
        switch (kind)
        {
            case BulletKind.Bullet:
                text = level.alva();
                break;
            case BulletKind.Decimal:
                text = ReplacePlaceholders(level.alva(), Array.ConvertAll(numbers, n => n.ToString()));
                break;
            case BulletKind.UpperLetter:
            case BulletKind.LowerLetter:
                text = ReplacePlaceholders(level.alva(), Array.ConvertAll(numbers, n =>
                {
                    // Letters repeat rather than carry: 1 gives a, 26 gives z, 27 gives aa and 28
                    // gives bb. Values below 1 give a.
                    int index = Math.Max(0, n - 1);
                    string letters = new string((char)('a' + index % 26), index / 26 + 1);
                    return kind == BulletKind.UpperLetter ? letters.ToUpperInvariant() : letters;
                }));
                break;
            case BulletKind.UpperRoman:
            case BulletKind.LowerRoman:
                text = ReplacePlaceholders(level.alva(), Array.ConvertAll(numbers, n =>
                    legal ? n.ToString()
                    : kind == BulletKind.LowerRoman ? RomanNumerals.ToRomanAlternate(n) : RomanNumerals.ToRoman(n)));
                break;
            case BulletKind.Ordinal:
                text = ReplacePlaceholders(level.alva(), Array.ConvertAll(numbers, n =>
                    legal ? n.ToString() : RomanNumerals.ToOrdinalSuffixed(n)));
                break;
            case BulletKind.OrdinalText:
                text = ReplacePlaceholders(level.alva(), Array.ConvertAll(numbers, n =>
                    legal ? n.ToString() : RomanNumerals.ToOrdinalWords(n)));
                break;
            case BulletKind.CardinalText:
                text = ReplacePlaceholders(level.alva(), Array.ConvertAll(numbers, n =>
                    legal ? n.ToString() : RomanNumerals.ToWords(n)));
                break;
            default:
                // Other kinds, None included, add no label.
                hasLabel = false;
                break;
        }

        if (hasLabel)
        {
            Area label = new Area(group.squ(), text);
            label.SetSettings(format);
            label.SetSource(group.GetParagraph()?.altf());
            GetFormatters().Add(label);
        }

        format.tui(null);
        format.tui(this);

        // The trailing space or tab goes only after the current label, only when some formatter
        // exists, and only when the level asks for one.
        if (isPrevious || GetFormatters().Count == 0 || level.alvd() == TabLeader.Nothing)
        {
            return;
        }

        // The separator takes its font size and underline from the given settings, on top of the
        // label's format.
        format = format.alcc();
        format.SetFontSize(settings.albz());
        format.SetUnderline(settings.IsUnderline());
        switch (level.alvd())
        {
            case TabLeader.Space:
                Area space = new Area(group.squ(), ' ');
                space.SetSettings(format);
                space.SetSource(group.GetParagraph()?.altf());
                GetFormatters().Add(space);
                break;
            case TabLeader.Tab:
                FrameElement tab = new FrameElement(group.squ(), BreakKind2.Tab);
                tab.adzv(format);
                tab.SetSource(group.GetParagraph()?.altf());
                GetFormatters().Add(tab);
                break;
        }
        format.tui(null);
        format.tui(this);
    }
}
