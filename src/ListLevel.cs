/*
 * Holds one list level's formatting: a StyleValues record of nullable settings, a revision number,
 * and a ViewSettings and a CharacterFormat2 that it attaches to itself as their IQueryExecutor.
 * The field setters write one StyleValues field each, either in place or, when styles.aevf() is
 * not null, into a copy that is passed through nat and swapped in while the old record gets aevg.
 * IsLegal hands the static TryGetBold resolver to tui and falls back to false.
 * __nc589e28db2bff07aaaeabc74 runs the record through nat again and then passes the call on to
 * layout and palette.
 */
using System;

internal sealed partial class ListLevel : FormatBase, IQueryExecutor
{
	private StyleValues styles;

	private int revision;

	private ViewSettings layout;

	private CharacterFormat2 palette;

	/// <summary>
	/// One StyleValues per thread for SnapshotStyles(true); each thread's instance is filled once
	/// and then returned as is.
	/// </summary>
	private System.Threading.ThreadLocal<StyleValues> cachedStyles = new System.Threading.ThreadLocal<StyleValues>();

	/// <summary>
	/// The parts go through the aeec setters rather than straight into the fields, so each one's
	/// tui receives this list level.
	/// </summary>
	internal ListLevel(int revision)
	{
		this.revision = revision;
		styles = new StyleValues();
		this.aeec(new ViewSettings());
		this.aeec(new CharacterFormat2());
	}

	internal StyleValues GetStyles()
	{
		StyleValues result = styles;
		return result;
	}

	internal void SetStyles(StyleValues value)
	{
		styles = value;
		__nc589e28db2bff07aaaeabc74();
	}

	/// <summary>
	/// With useCache false, a new record is built and filled on every call. With true, only the
	/// first call on a thread fills that thread's record; later calls on the same thread return it
	/// unchanged, even after setters have run.
	/// </summary>
	internal StyleValues SnapshotStyles(bool useCache)
	{
		bool flag = useCache;
		StyleValues result;
		StyleValues @object;
		if (flag)
		{
			bool isValueCreated = cachedStyles.IsValueCreated;
			if (isValueCreated)
			{
				result = cachedStyles.Value;
				return result;
			}
			@object = new StyleValues();
			cachedStyles.Value = @object;
		}
		else
		{
			@object = new StyleValues();
		}
		@object.kqf = aluy();
		@object.kqg = IsLegal();
		@object.kqh = alva();
		@object.kqi = alvb();
		@object.kqj = alvc();
		@object.kqk = this.aeed();
		@object.kql = aeee();
		@object.kqm = alvg();
		@object.kqn = alvd();
		result = @object;
		return result;
	}

	public int GetRevision()
	{
		int result = revision;
		return result;
	}

	public ViewSettings aluw()
	{
		ViewSettings result = layout;
		return result;
	}

	/// <summary>
	/// Null throws, and passing the current instance does nothing. Otherwise the old part gets
	/// tui(null) before the new one gets tui(this) and is stored.
	/// </summary>
	public void aeec(ViewSettings value)
	{
		bool flag = value == null;
		if (flag)
		{
			throw new ArgumentNullException();
		}
		bool flag2 = value == layout;
		if (!flag2)
		{
			bool flag3 = layout != null;
			if (flag3)
			{
				((FormatBase)layout).tui((IQueryExecutor)null);
			}
			value.tui((IQueryExecutor)this);
			layout = value;
		}
	}

	public CharacterFormat2 alux()
	{
		CharacterFormat2 result = palette;
		return result;
	}

	/// <summary>
	/// Same rules as the ViewSettings overload, applied to palette.
	/// </summary>
	public void aeec(CharacterFormat2 value)
	{
		bool flag = value == null;
		if (flag)
		{
			throw new ArgumentNullException();
		}
		bool flag2 = value == palette;
		if (!flag2)
		{
			bool flag3 = palette != null;
			if (flag3)
			{
				((FormatBase)palette).tui((IQueryExecutor)null);
			}
			value.tui((IQueryExecutor)this);
			palette = value;
		}
	}

	/// <summary>
	/// The resolvers share one shape: cast the target to ListLevel, read one styles field, and
	/// return true only when it holds a value, so a caller can tell an unset field from a set
	/// default.
	/// </summary>
	private static bool TryGetFontFace(FormatBase target, out Alignment3? value, params object[] args)
	{
		value = (target as ListLevel).styles.kqf;
		bool result = value.HasValue;
		return result;
	}

	/// <summary>
	/// When styles.aevf() is null, the record is changed in place. Otherwise the record itself is
	/// left alone: a copy from aibk gets the new value, the copy is replaced by what aevf().nat
	/// returns, alzk is called on that result, and the old record gets aevg. The setters below
	/// repeat this sequence for their own field.
	/// </summary>
	public void aeec(Alignment3 value)
	{
		bool flag = styles.aevf() == null;
		if (flag)
		{
			styles.kqf = value;
		}
		else
		{
			StyleValues previous = styles;
			styles = styles.aibk();
			styles.kqf = value;
			styles = (StyleValues)previous.aevf().nat(styles);
			styles.alzk();
			previous.aevg();
		}
	}

	private static bool TryGetBold(FormatBase target, out bool? value, params object[] args)
	{
		value = (target as ListLevel).styles.kqg;
		bool result = value.HasValue;
		return result;
	}

	public bool IsLegal()
	{
		// An unset result from the resolver chain becomes false.
		bool? nullable = tui(new PropertyResolver<bool?>(TryGetBold), new object[0]);
		bool result = nullable.GetValueOrDefault(false);
		return result;
	}

	public void alvf(bool value)
	{
		bool flag = styles.aevf() == null;
		if (flag)
		{
			styles.kqg = value;
		}
		else
		{
			StyleValues previous = styles;
			styles = styles.aibk();
			styles.kqg = value;
			styles = (StyleValues)previous.aevf().nat(styles);
			styles.alzk();
			previous.aevg();
		}
	}

	private static bool TryGetFontName(FormatBase target, out string value, params object[] args)
	{
		value = (target as ListLevel).styles.kqh;
		// Unlike the other resolvers, this one treats an empty or whitespace-only string as unset.
		bool result = !string.IsNullOrWhiteSpace(value);
		return result;
	}

	/// <summary>
	/// Each search resumes just past the previous match, so matches do not overlap: in "aaaa", "aa"
	/// is found twice.
	/// </summary>
	private void CountOccurrences(string text, string token)
	{
		int num = 0;
		int num2 = text.IndexOf(token, 0);
		while (num2 != -1)
		{
			num2 = text.IndexOf(token, num2 + token.Length);
			num++;
		}
	}

	public void aeec(string value)
	{
		string text = string.Empty;
		// Null is stored as an empty string.
		bool flag = value == null;
		if (flag)
		{
			text = string.Empty;
		}
		else
		{
			char[] array = value.ToCharArray();
			int num = 0;
			while (num < array.Length)
			{
				// Any character below a space, such as a tab or newline, rejects the whole value
				// before anything is stored.
				bool flag2 = array[num] < ' ';
				if (flag2)
				{
					throw new ArgumentException(StringTable.GetString2(1267828936));
				}
				num++;
			}
			this.CountOccurrences(value, StringTable.GetString2(1267828907));
			this.CountOccurrences(value, StringTable.GetString2(1267828898));
			this.CountOccurrences(value, StringTable.GetString2(1267828889));
			this.CountOccurrences(value, StringTable.GetString2(1267828880));
			this.CountOccurrences(value, StringTable.GetString2(1267828879));
			this.CountOccurrences(value, StringTable.GetString2(1267828870));
			this.CountOccurrences(value, StringTable.GetString2(1267828861));
			this.CountOccurrences(value, StringTable.GetString2(1267828852));
			this.CountOccurrences(value, StringTable.GetString2(1267828835));
			text = value;
		}
		bool flag3 = styles.aevf() == null;
		if (flag3)
		{
			styles.kqh = text;
		}
		else
		{
			StyleValues previous = styles;
			styles = styles.aibk();
			styles.kqh = text;
			styles = (StyleValues)previous.aevf().nat(styles);
			styles.alzk();
			previous.aevg();
		}
	}

	private static bool TryGetSize(FormatBase target, out double? value, params object[] args)
	{
		value = (target as ListLevel).styles.kqi;
		bool result = value.HasValue;
		return result;
	}

	public void aeec(double value)
	{
		bool flag = styles.aevf() == null;
		if (flag)
		{
			styles.kqi = value;
		}
		else
		{
			StyleValues previous = styles;
			styles = styles.aibk();
			styles.kqi = value;
			styles = (StyleValues)previous.aevf().nat(styles);
			styles.alzk();
			previous.aevg();
		}
	}

	private static bool TryGetAlignment(FormatBase target, out BulletKind? value, params object[] args)
	{
		value = (target as ListLevel).styles.kqj;
		bool result = value.HasValue;
		return result;
	}

	public void aeec(BulletKind value)
	{
		bool flag = styles.aevf() == null;
		if (flag)
		{
			styles.kqj = value;
		}
		else
		{
			StyleValues previous = styles;
			styles = styles.aibk();
			styles.kqj = value;
			styles = (StyleValues)previous.aevf().nat(styles);
			styles.alzk();
			previous.aevg();
		}
	}

	private static bool TryGetLevel(FormatBase target, out int? value, params object[] args)
	{
		value = (target as ListLevel).styles.kqk;
		bool result = value.HasValue;
		return result;
	}

	public void aeed(int value)
	{
		// Clamps to 0..9 before storing: -3 becomes 0 and 12 becomes 9.
		bool flag = value < 0;
		if (flag)
		{
			value = 0;
		}
		bool flag2 = value > 9;
		if (flag2)
		{
			value = 9;
		}
		bool flag3 = styles.aevf() == null;
		if (flag3)
		{
			styles.kqk = value;
		}
		else
		{
			StyleValues previous = styles;
			styles = styles.aibk();
			styles.kqk = value;
			styles = (StyleValues)previous.aevf().nat(styles);
			styles.alzk();
			previous.aevg();
		}
	}

	private static bool TryGetWidth(FormatBase target, out int? value, params object[] args)
	{
		value = (target as ListLevel).styles.kql;
		bool result = value.HasValue;
		return result;
	}

	public void aeec(int value)
	{
		bool flag = styles.aevf() == null;
		if (flag)
		{
			styles.kql = value;
		}
		else
		{
			StyleValues previous = styles;
			styles = styles.aibk();
			styles.kql = value;
			styles = (StyleValues)previous.aevf().nat(styles);
			styles.alzk();
			previous.aevg();
		}
	}

	private static bool TryGetSpacing(FormatBase target, out double? value, params object[] args)
	{
		value = (target as ListLevel).styles.kqm;
		bool result = value.HasValue;
		return result;
	}

	public void aeed(double value)
	{
		bool flag = styles.aevf() == null;
		if (flag)
		{
			styles.kqm = value;
		}
		else
		{
			StyleValues previous = styles;
			styles = styles.aibk();
			styles.kqm = value;
			styles = (StyleValues)previous.aevf().nat(styles);
			styles.alzk();
			previous.aevg();
		}
	}

	private static bool TryGetUnderline(FormatBase target, out TabLeader? value, params object[] args)
	{
		value = (target as ListLevel).styles.kqn;
		bool result = value.HasValue;
		return result;
	}

	public void aeec(TabLeader value)
	{
		bool flag = styles.aevf() == null;
		if (flag)
		{
			styles.kqn = value;
		}
		else
		{
			StyleValues previous = styles;
			styles = styles.aibk();
			styles.kqn = value;
			styles = (StyleValues)previous.aevf().nat(styles);
			styles.alzk();
			previous.aevg();
		}
	}

	private static bool TryGetEnabled(FormatBase target, out bool? value, params object[] args)
	{
		value = (target as ListLevel).styles.kqo;
		bool result = value.HasValue;
		return result;
	}

	internal void aeed(bool value)
	{
		bool flag = styles.aevf() == null;
		if (flag)
		{
			styles.kqo = value;
		}
		else
		{
			StyleValues previous = styles;
			styles = styles.aibk();
			styles.kqo = value;
			styles = (StyleValues)previous.aevf().nat(styles);
			styles.alzk();
			previous.aevg();
		}
	}

	/// <summary>
	/// Resets this level in order: the base, then both parts, then styles is released with aevg and
	/// replaced by an empty record, which __nc589e28db2bff07aaaeabc74 then runs through nat.
	/// </summary>
	public override void __n369c87a471c32213af35e42d()
	{
		base.__n369c87a471c32213af35e42d();
		aluw().__n369c87a471c32213af35e42d();
		alux().__n369c87a471c32213af35e42d();
		styles.aevg();
		styles = new StyleValues();
		__nc589e28db2bff07aaaeabc74();
	}

	public override bool Equals(object obj)
	{
		bool flag = !(obj is ListLevel);
		bool result;
		if (flag)
		{
			result = false;
		}
		else
		{
			bool flag2 = this == obj;
			if (flag2)
			{
				result = true;
			}
			else
			{
				ListLevel other = (ListLevel)obj;
				// Equal only when revision, styles, layout and palette all compare equal; an
				// object of another type is never equal, and the same reference always is.
				bool flag3 = revision != other.GetRevision() || !other.styles.Equals(styles) || !layout.Equals(other.aluw()) || !palette.Equals(other.alux());
				result = (!flag3);
			}
		}
		return result;
	}

	/// <summary>
	/// With ajro() set, a record without aevf() is run through the nat of ajro().alqv().jxj(),
	/// while a record with aevf() goes through its own aevf().nat and the old record gets aevg.
	/// Without ajro(), the record is released and swapped for its aibk copy. In every case the call
	/// then passes on to layout and palette.
	/// </summary>
	internal override void __nc589e28db2bff07aaaeabc74()
	{
		bool flag = ajro() != null;
		if (flag)
		{
			bool flag2 = styles.aevf() == null;
			if (flag2)
			{
				styles = (StyleValues)ajro().alqv().jxj()
					.nat(styles);
				styles.alzk();
			}
			else
			{
				StyleValues previous = styles;
				styles = (StyleValues)previous.aevf().nat(styles);
				styles.alzk();
				previous.aevg();
			}
		}
		else
		{
			styles.aevg();
			styles = styles.aibk();
		}
		layout.__nc589e28db2bff07aaaeabc74();
		palette.__nc589e28db2bff07aaaeabc74();
	}

	DocumentModel IQueryExecutor.Prepare()
	{
		DocumentModel result = ajro();
		return result;
	}

	bool? IQueryExecutor.Execute(FormatBase target, PropertyResolver<bool?> resolver, object[] args)
	{
		// Forwards to the executor returned by tui().
		bool? result = tui().Execute(target, resolver, args);
		return result;
	}

	/// <summary>
	/// The constructor's fresh parts are swapped out by the setters for the copies from alcc and
	/// ajmt, so those copies get tui(clone) rather than staying tied to this level.
	/// </summary>
	internal ListLevel Clone()
	{
		ListLevel clone = new ListLevel(GetRevision());
		clone.styles = styles.aibk();
		clone.aeec(aluw().alcc());
		clone.aeec(alux().ajmt());
		return clone;
	}

	~ListLevel()
	{
		// Releases styles with aevg if it is still set when the finalizer runs.
		bool flag = styles != null;
		if (flag)
		{
			styles.aevg();
			styles = null;
		}
	}
}
