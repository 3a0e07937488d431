/*
 * Holds a string with a read position, a mark and an optional span tracker that follows ranges
 * while the text is edited. The tracker is created lazily by MarkRange, ResolveRange or Transform
 * and may be dropped again, so members check for it being null. RemoveRange and Replace shift the
 * tracker before changing the text so its spans stay aligned with the new characters.
 */
using System;

internal sealed class TrackedString:System.ICloneable
{
	private new System.String text;
	private int position = 0;
	private int mark = 0;
	private SpanList tracker = null;
	public TrackedString(System.String s)
	{
		text = s;
		position = 0;
	}
	public System.String GetText()
	{
		return text;
	}
	internal SpanList GetTracker()
	{
		return tracker;
	}
	public int GetPosition()
	{
		return position;
	}
	public void Advance()
	{
		this.position = position + 1;
	}
	public void ResetPosition()
	{
		this.position = 0;
	}
	public void StepBack()
	{
		// Stepping back from 0 clamps to 0 instead of going negative.
		this.position = position - 1;
		if (position < 0)
		{
			position = 0;
		}
	}
	public int GetMark()
	{
		return mark;
	}
	public void SetMark(int value)
	{
		this.mark = value;
	}
	public override bool Equals(System.Object o)
	{
		if ((System.Object) o == null || GetType() != o.GetType())
		{
			return false;
		}
		TrackedString strElt = (TrackedString) o;
		if (strElt == this)
		{
			return true;
		}
		if (strElt.text != text)
		{
			return false;
		}
		if (strElt.tracker == null && tracker == null)
		{
			return true;
		}
		if (strElt.tracker == null)
		{
			return false;
		}
		if (!strElt.tracker.Equals(tracker))
		{
			return false;
		}
		return true;
	}

	public override int GetHashCode()
	{
		int result = GetText().GetHashCode();
		if (tracker != null)
		{
			result = 33 * result + tracker.GetHashCode();
			// Mixes the tracker hash in and folds higher bits down; without a tracker the hash is
			// just the text's.
			result += result >> 5;
		}
		return result;
	}

	public int Transform(int start, int length, int xOffset, System.Object img, TypeTag op)
	{
		System.Boolean caching = false;
		if (tracker == null)
		{
			// A range covering the whole text applies op directly and creates no tracker.
			if (start == 0 && (start + length >= text.Length))
			{
				return (op(xOffset, img));
			}
			tracker = new SpanList(text.Length);
			caching = true;
		}
		int val = tracker.MergeSpan(start, length, xOffset, img, op);
		// A non-negative result, or -2 from a tracker created in this call, discards the tracker
		// so later calls start untracked.
		if (val >= 0 || (caching && val == -2))
		{
			tracker = null;
		}
		return val;
	}
	public System.Object Clone()
	{
		TrackedString g = new TrackedString(text);
		if (tracker != null)
		{
			g.tracker = (SpanList) tracker.Clone();
		}
		return g;
	}
	public int GetTrackedCount()
	{
		if (tracker == null)
		{
			return 0;
		}
		return (tracker.GetSpanCount());
	}

	public int MeasureRange(int start, int length)
	{
		if (tracker == null)
		{
			return (length);
		}
		return tracker.FindValueAt(start, length);
	}

	public int ResolveRange(int start, int length, int stop)
	{
		if (tracker == null)
		{
			// Without a tracker, a range whose length equals stop is left unrecorded; any other
			// value marks the range, and both cases return -1.
			if (length == stop)
			{
				return (-1);
			}

			MarkRange(start, length);
			return -1;
		}
		return tracker.SetValueAt(start, length, stop);
	}

	public void MarkRange(int start, int length)
	{
		if (tracker == null)
		{
			tracker = new SpanList(text.Length);
		}
		tracker.AddSpan(start, length);
	}
	public void RemoveRange(int start, int length)
	{
		if (tracker != null)
		{
			tracker.RemoveRange(start, length);
		}
		this.text = text.Remove(start, length);
	}

	public void Replace(int offset, int length, System.String s)
	{
		int currentlength = s.Length;
		int wordlength = text.Length;
		int actuallength = length;

		if (actuallength == -1)
		{
			// A length of -1 means up to the end, and longer lengths are clipped: offset 3 with
			// length 10 on 8 characters gives 5.
			actuallength = (wordlength - offset);
		}
		if (offset + actuallength > wordlength)
		{
			actuallength = (wordlength - offset);
		}

		if (tracker != null)
		{
			tracker.InsertGap(offset, actuallength, currentlength);
		}

		if (actuallength > 0)
		{
			text = text.Remove(offset, actuallength);
		}
		text = text.Insert(offset, s);

	}

	public bool IsEmpty()
	{
		return text == System.String.Empty;
	}
}
