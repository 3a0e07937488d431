/*
 * Stores run-length values over a range of length positions as a list of SymbolDefinition spans.
 * Each span holds a start position and a value that applies until the next span starts; positions
 * before the first span take a default supplied by the caller. InsertGap, RemoveRange and Truncate
 * shift, merge or drop spans and update length, while SetSpanValues, MergeSpan and SetValueAt
 * change values. Edits are usually followed by Normalize. FindValueAt and the editing loops rely
 * on spans being in ascending position order.
 */
using System;
using System.Collections;

internal sealed class SpanList : ICloneable
{
    private int length;
    private ArrayList spans;

    public SpanList(int length)
    {
        this.length = length;
        spans = new ArrayList();
    }

    public int GetSpanCount()
    {
        return spans.Count;
    }

    public SymbolDefinition this[int index]
    {
        get { return spans[index] as SymbolDefinition; }
    }

    /// <summary>
    /// With no removal, a span exactly at position is pushed right along with the insertion. With a
    /// removal, only spans after position move, and the removed text, now after the inserted text,
    /// is then cut out. Example: length 10 with spans at 5 and 7, InsertGap(5, 2, 3) leaves 5,
    /// moves 7 to 10, sets length 13, then calls RemoveRange(8, 2).
    /// </summary>
    public void InsertGap(int position, int removedLength, int insertedLength)
    {
        if (insertedLength == 0)
            return;

        if (position < 0 || position > length)
            return;

        length += insertedLength;

        if (spans == null)
            return;

        int count = spans.Count;
        for (int i = 0; i < count; i++)
        {
            if (removedLength == 0)
            {
                if (this[i].GetPosition() >= position)
                {
                    SymbolDefinition span = this[i];
                    span.SetPosition(span.GetPosition() + insertedLength);
                }
            }
            else if (this[i].GetPosition() > position)
            {
                SymbolDefinition span = this[i];
                span.SetPosition(span.GetPosition() + insertedLength);
            }
        }

        if (removedLength > 0)
        {
            RemoveRange(position + insertedLength, removedLength);
        }
    }

    /// <summary>
    /// Walking backwards keeps the earlier of two spans: a span that repeats its predecessor's
    /// value or position is dropped. A lone span at or beyond length covers nothing and is removed.
    /// </summary>
    private void Normalize()
    {
        int count = GetSpanCount();
        for (int i = count - 1; i > 0; i--)
        {
            if (this[i].GetValue() == this[i - 1].GetValue())
            {
                spans.RemoveAt(i);
            }
            else if (this[i].GetPosition() == this[i - 1].GetPosition())
            {
                spans.RemoveAt(i);
            }
        }

        if (GetSpanCount() == 1 && this[0].GetPosition() >= length)
        {
            spans.RemoveAt(0);
        }
    }

    /// <summary>
    /// Counts running past the end are clamped. Spans are visited from last to first. Those at or
    /// after the removed end move left by count, and those starting strictly inside the range move
    /// to position. A span at or after last, the new start of the later span, is dropped unless it
    /// is the only one. Example: length 10 with spans at 2 and 6, RemoveRange(4, 4) moves 6 to 4,
    /// keeps 2 and sets length 6.
    /// </summary>
    public void RemoveRange(int position, int count)
    {
        if (spans == null)
            return;

        if (position < 0 || position >= length)
            return;

        if (position + count > length)
        {
            count = length - position;
        }

        int index = spans.Count - 1;
        int last = length - 1;
        bool changed = false;

        while (index >= 0)
        {
            int start = this[index].GetPosition();

            if (position + count <= start)
            {
                last = start - count;
                this[index].SetPosition(last);
                changed = true;
                index--;
            }
            else if (position < start && start < position + count)
            {
                last = position;
                this[index].SetPosition(last);
                changed = true;
                index--;
            }
            else if (start >= last)
            {
                if (index > 0 || GetSpanCount() > 1)
                {
                    spans.RemoveAt(index);
                    changed = true;
                }
                index--;
            }
            else
            {
                index--;
            }
        }

        length -= count;

        if (changed)
        {
            Normalize();
        }
    }

    /// <summary>
    /// Keeps only the first span, whatever newLength is.
    /// </summary>
    public void Truncate(int newLength)
    {
        int count = GetSpanCount();
        if (count > 1)
        {
            for (int i = count - 1; i > 0; i--)
            {
                spans.RemoveAt(i);
            }
        }
        length = newLength;
    }

    /// <summary>
    /// Appends without sorting or merging; the order-dependent methods here expect ascending
    /// positions.
    /// </summary>
    public void AddSpan(int position, int value)
    {
        spans.Add(new SymbolDefinition(position, value));
    }

    /// <summary>
    /// Changes only spans that start inside position..position + count, so a range with no span
    /// start in it changes nothing.
    /// </summary>
    public void SetSpanValues(int position, int count, int value, int reserved)
    {
        if (position < 0 || position >= length)
            return;

        int spanCount = GetSpanCount();
        bool changed = false;

        for (int i = 0; i < spanCount; i++)
        {
            SymbolDefinition span = this[i];
            if (span.GetPosition() >= position && span.GetPosition() < position + count)
            {
                if (span.GetValue() != value)
                {
                    span.SetValue(value);
                    changed = true;
                }
            }
        }

        if (changed)
        {
            Normalize();
        }
    }

    public object Clone()
    {
        SpanList copy = new SpanList(length);
        int count = GetSpanCount();
        for (int i = 0; i < count; i++)
        {
            copy.spans.Add(this[i].Clone());
        }
        return copy;
    }

    public override bool Equals(object obj)
    {
        if (obj == null || GetType() != obj.GetType())
            return false;

        SpanList other = (SpanList)obj;
        if (other.length != length)
            return false;

        int count = GetSpanCount();
        if (other.GetSpanCount() != count)
            return false;

        for (int i = 0; i < count; i++)
        {
            if (!this[i].Equals(other[i]))
                return false;
        }

        return true;
    }

    /// <summary>
    /// Mixes length, count and each span's hash with a multiply by 33 and a folded right shift, so
    /// span order affects the result.
    /// </summary>
    public override int GetHashCode()
    {
        int hash = length;
        int count = GetSpanCount();
        hash = 33 * hash + count;
        hash += hash >> 5;

        for (int i = 0; i < count; i++)
        {
            hash = 33 * hash + this[i].GetHashCode();
            hash += hash >> 5;
        }

        return hash;
    }

    /// <summary>
    /// Returns the value of the last span starting at or before position, or defaultValue if there
    /// is none. With spans (2,5) and (6,9), position 4 gives 5 and position 1 gives the default.
    /// </summary>
    public int FindValueAt(int position, int defaultValue)
    {
        int count = GetSpanCount();
        int value = defaultValue;

        for (int i = 0; i < count; i++)
        {
            if (this[i].GetPosition() > position)
                break;

            value = this[i].GetValue();
        }

        return value;
    }

    /// <summary>
    /// Applies combine to the value in effect over each part of position..position + count,
    /// splitting spans at both ends as needed. It returns -2 when nothing changed or position is
    /// past length, and -1 when spans changed. If normalising leaves a single span at 0, that span
    /// is removed, and its value is returned when it differs from defaultValue. Example: length 10,
    /// no spans, default 0, combine adding 1: MergeSpan(3, 4, ...) adds (3,1) and (7,0) and returns
    /// -1; MergeSpan(0, 10, ...) adds (0,1), removes it and returns 1.
    /// </summary>
    public int MergeSpan(int position, int count, int defaultValue, object argument, TypeTag combine)
    {
        if (position > length)
            return -2;

        int previous = defaultValue;
        int current = defaultValue;
        int lastStart = -1;
        int spanCount = GetSpanCount();
        int index = 0;
        int end = position + count;
        bool changed = false;
        int result = -2;

        // An empty range only counts for an empty list at 0, and then just reports the combined
        // default without storing a span.
        if (end == position)
        {
            if (position == 0 && length == 0)
            {
                current = combine.Invoke(previous, argument);
                if (current != previous)
                {
                    result = current;
                }
            }
            return result;
        }

        while (index < spanCount)
        {
            SymbolDefinition span = this[index];

            if (span.GetPosition() < position)
            {
                current = span.GetValue();
                lastStart = span.GetPosition();
                previous = current;
                index++;
            }
            else if (span.GetPosition() == position)
            {
                previous = span.GetValue();
                current = combine.Invoke(previous, argument);
                lastStart = span.GetPosition();
                if (current != previous)
                {
                    span.SetValue(current);
                    changed = true;
                }
                index++;
            }
            else if (lastStart < position)
            {
                current = combine.Invoke(previous, argument);
                lastStart = position;
                if (current != previous)
                {
                    spans.Insert(index, new SymbolDefinition(position, current));
                    changed = true;
                    spanCount++;
                    index++;
                }
            }
            else if (span.GetPosition() < end)
            {
                previous = span.GetValue();
                current = combine.Invoke(previous, argument);
                lastStart = span.GetPosition();
                if (current != previous)
                {
                    span.SetValue(current);
                    changed = true;
                }
                index++;
            }
            else if (span.GetPosition() == end)
            {
                break;
            }
            else
            {
                // A span past end follows a changed run, so a new span at end restores the value
                // that was in effect before the change.
                if (current != previous)
                {
                    spans.Insert(index, new SymbolDefinition(end, previous));
                    changed = true;
                }
                break;
            }

            // Once all spans are consumed, the boundary spans at position and, when end lies
            // inside the list, at end are appended if still missing.
            if (index == spanCount)
            {
                if (lastStart < position)
                {
                    current = combine.Invoke(previous, argument);
                    lastStart = position;
                    if (current != previous)
                    {
                        spans.Add(new SymbolDefinition(position, current));
                        changed = true;
                        spanCount++;
                        index++;
                    }
                }

                if (end < length && lastStart < end)
                {
                    if (current != previous)
                    {
                        spans.Add(new SymbolDefinition(end, previous));
                        changed = true;
                        spanCount++;
                        index++;
                    }
                }
            }
        }

        if (!changed && spanCount == 0)
        {
            current = combine.Invoke(previous, argument);
            if (current != previous)
            {
                spans.Add(new SymbolDefinition(position, current));
                changed = true;
                if (end < length)
                {
                    spans.Add(new SymbolDefinition(end, previous));
                }
                result = -1;
            }
            else
            {
                result = -2;
            }
        }
        else if (changed)
        {
            result = -1;
        }

        if (result == -1)
        {
            Normalize();
            if (GetSpanCount() == 1)
            {
                if (this[0].GetPosition() == 0)
                {
                    if (defaultValue != this[0].GetValue())
                    {
                        result = this[0].GetValue();
                    }
                    spans.RemoveAt(0);
                }
                else if (this[0].GetValue() == defaultValue)
                {
                    spans.RemoveAt(0);
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Returns where the new value stops applying: the next span's start, or -1 when there is no
    /// later span or position is past length. A span is inserted only when value differs from the
    /// value in effect at position, and nothing is normalised.
    /// </summary>
    public int SetValueAt(int position, int value, int defaultValue)
    {
        if (position >= length)
            return -1;

        int count = GetSpanCount();
        int previous = defaultValue;
        int i = 0;

        while (i < count)
        {
            SymbolDefinition span = this[i];

            if (span.GetPosition() == position)
            {
                span.SetValue(value);
                return i < count - 1 ? this[i + 1].GetPosition() : -1;
            }

            if (span.GetPosition() < position)
            {
                previous = span.GetValue();
                i++;
            }
            else
            {
                if (previous != value)
                {
                    spans.Insert(i, new SymbolDefinition(position, value));
                    count++;
                    i++;
                }
                return this[i].GetPosition();
            }
        }

        if (previous != value)
        {
            AddSpan(position, value);
        }

        return -1;
    }
}
