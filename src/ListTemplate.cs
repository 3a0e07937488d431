/*
 * Builds, once, a table of predefined list templates indexed by ListTemplateType, and lets new
 * templates copy their levels from one of those entries. Each template owns a LevelCollection of
 * per-level settings and may have a parent template, set through the base element. Property
 * lookups go first to this template's level of the same index and then up the parent chain.
 * Equals, Clone and DeepCopy all work with this level-plus-parent pair, and DeepCopy also records
 * the copy in the clone context.
 */
using SautinSoft.Document;

internal sealed class ListTemplate : IChart
{
	//
	// Static Fields
	//
	private static ListTemplate[] defaultTemplates;

	//
	// Fields
	//
	private LevelCollection levels;

	//
	// Static Constructor
	//
	static ListTemplate()
	{
		// The array has one slot per ListTemplateType name. Slot 0 gets the bullet default, slot 7
		// the numbered default, and the other filled slots get templates that carry only a name.
		ListTemplate.defaultTemplates = new ListTemplate[System.Enum.GetNames(typeof(ListTemplateType)).Length];
		ListTemplate.defaultTemplates[0] = CreateBulletDefault();
		ListTemplate.defaultTemplates[1] = CreateTemplate1();
		ListTemplate.defaultTemplates[2] = CreateTemplate2();
		ListTemplate.defaultTemplates[3] = CreateTemplate3();
		ListTemplate.defaultTemplates[4] = CreateTemplate4();
		ListTemplate.defaultTemplates[5] = CreateTemplate5();
		ListTemplate.defaultTemplates[6] = CreateTemplate6();
		ListTemplate.defaultTemplates[7] = CreateNumberedDefault();
		ListTemplate.defaultTemplates[8] = CreateTemplate8();
		ListTemplate.defaultTemplates[9] = CreateTemplate9();
		ListTemplate.defaultTemplates[10] = CreateTemplate10();
		ListTemplate.defaultTemplates[11] = CreateTemplate11();
		ListTemplate.defaultTemplates[12] = CreateTemplate12();
		ListTemplate.defaultTemplates[0] = CreateBulletDefault();
		ListTemplate.defaultTemplates[0] = CreateBulletDefault();
	}

	//
	// Constructors
	//
	public ListTemplate(string name, ListTemplateType type)
	{
		// The enum value is used directly as an index, so a value outside the array's range throws
		// IndexOutOfRangeException.
		ListTemplate source = ListTemplate.defaultTemplates[(int)type];
		// The new collection is built from the default's levels and owned by this instance, so the
		// shared default is passed in as a source, not as the collection itself.
		this.levels = new LevelCollection(source.GetLevels(), this);
		// A null or empty name falls back to the default template's name.
		this.SetName((!string.IsNullOrEmpty(name)) ? name : source.GetName());
	}

	/// <summary>
	/// Used by the factory methods and Clone; it starts from a fresh level collection and does not
	/// consult the defaults table, which the static constructor is still filling.
	/// </summary>
	internal ListTemplate(string name)
	{
		this.levels = new LevelCollection(this);
		this.SetName(name);
	}

	//
	// Static Methods
	//
	private static ListTemplate CreateBulletDefault()
	{
		// Every level gets the same marker settings and a hanging indent of 18. The left indent
		// grows by 36 per level: 36, 72, 108 and so on up to 324 at level 8. The marker therefore
		// starts at 18, 54, 90 and so on.
		ListTemplate template = new ListTemplate(StringTable.GetString2(1267828793));
		double indent = 36.0;
		foreach (ListLevel level in template.GetLevels())
		{
			level.aeec(BulletKind.Bullet);
			level.aeec(Alignment3.Left);
			level.aeec(TabLeader.Nothing);
			level.aeed(1);
			level.aeec(18.0);
			level.aeed(0.0);
			level.alvf(false);
			level.alux().SetFirstLineIndent(-18.0);
			level.alux().SetLeftIndent(indent);
			indent += 36.0;
		}
		// Marker text and font repeat in a cycle of three. Levels 0, 3 and 6 share one pair,
		// levels 1, 4 and 7 another, and levels 2, 5 and 8 a third.
		template.GetLevels()[0].aeec(StringTable.GetString2(1267828788));
		template.GetLevels()[0].aluw().SetFontName(StringTable.GetString2(1267802308));
		template.GetLevels()[3].aeec(StringTable.GetString2(1267828788));
		template.GetLevels()[3].aluw().SetFontName(StringTable.GetString2(1267802308));
		template.GetLevels()[6].aeec(StringTable.GetString2(1267828788));
		template.GetLevels()[6].aluw().SetFontName(StringTable.GetString2(1267802308));
		template.GetLevels()[1].aeec(StringTable.GetString2(1267921478));
		template.GetLevels()[1].aluw().SetFontName(StringTable.GetString2(1267856760));
		template.GetLevels()[4].aeec(StringTable.GetString2(1267921478));
		template.GetLevels()[4].aluw().SetFontName(StringTable.GetString2(1267856760));
		template.GetLevels()[7].aeec(StringTable.GetString2(1267921478));
		template.GetLevels()[7].aluw().SetFontName(StringTable.GetString2(1267856760));
		template.GetLevels()[2].aeec(StringTable.GetString2(1267828771));
		template.GetLevels()[2].aluw().SetFontName(StringTable.GetString2(1267856728));
		template.GetLevels()[5].aeec(StringTable.GetString2(1267828771));
		template.GetLevels()[5].aluw().SetFontName(StringTable.GetString2(1267856728));
		template.GetLevels()[8].aeec(StringTable.GetString2(1267828771));
		template.GetLevels()[8].aluw().SetFontName(StringTable.GetString2(1267856728));
		return template;
	}

	private static ListTemplate CreateTemplate1()
	{
		// Only a name is set; the levels stay as the name-only constructor creates them.
		ListTemplate template = new ListTemplate(StringTable.GetString2(1267828762));
		ListTemplate result = template;
		return result;
	}

	private static ListTemplate CreateTemplate2()
	{
		ListTemplate template = new ListTemplate(StringTable.GetString2(1267828750));
		ListTemplate result = template;
		return result;
	}

	private static ListTemplate CreateTemplate3()
	{
		ListTemplate template = new ListTemplate(StringTable.GetString2(1267829234));
		ListTemplate result = template;
		return result;
	}

	private static ListTemplate CreateTemplate4()
	{
		ListTemplate template = new ListTemplate(StringTable.GetString2(1267829220));
		ListTemplate result = template;
		return result;
	}

	private static ListTemplate CreateTemplate5()
	{
		ListTemplate template = new ListTemplate(StringTable.GetString2(1267829193));
		ListTemplate result = template;
		return result;
	}

	private static ListTemplate CreateTemplate6()
	{
		ListTemplate template = new ListTemplate(StringTable.GetString2(1267829170));
		ListTemplate result = template;
		return result;
	}

	private static ListTemplate CreateNumberedDefault()
	{
		// Each of the nine levels gets the same settings except its marker string and its indents.
		ListTemplate template = new ListTemplate(StringTable.GetString2(1267829138));
		template.GetLevels()[0].aeec(BulletKind.Decimal);
		template.GetLevels()[0].aeec(Alignment3.Left);
		template.GetLevels()[0].aeec(TabLeader.Nothing);
		template.GetLevels()[0].aeed(1);
		template.GetLevels()[0].aeec(0.0);
		template.GetLevels()[0].aeed(0.0);
		template.GetLevels()[0].aeec(StringTable.GetString2(1267829124));
		// Left indent minus hanging indent gives where the number starts: 0, 18, 36, 54, 72, 90,
		// 108, 126 and 144 for levels 0 to 8. Each level's number therefore starts 18 further in,
		// while the hanging width grows from 18 to 72.
		template.GetLevels()[0].alux().SetFirstLineIndent(-18.0);
		template.GetLevels()[0].alux().SetLeftIndent(18.0);
		template.GetLevels()[1].aeec(BulletKind.Decimal);
		template.GetLevels()[1].aeec(Alignment3.Left);
		template.GetLevels()[1].aeec(TabLeader.Nothing);
		template.GetLevels()[1].aeed(1);
		template.GetLevels()[1].aeec(0.0);
		template.GetLevels()[1].aeed(0.0);
		template.GetLevels()[1].aeec(StringTable.GetString2(1267829106));
		template.GetLevels()[1].alux().SetFirstLineIndent(-21.6);
		template.GetLevels()[1].alux().SetLeftIndent(39.6);
		template.GetLevels()[2].aeec(BulletKind.Decimal);
		template.GetLevels()[2].aeec(Alignment3.Left);
		template.GetLevels()[2].aeec(TabLeader.Nothing);
		template.GetLevels()[2].aeed(1);
		template.GetLevels()[2].aeec(0.0);
		template.GetLevels()[2].aeed(0.0);
		template.GetLevels()[2].aeec(StringTable.GetString2(1267829101));
		template.GetLevels()[2].alux().SetFirstLineIndent(-25.2);
		template.GetLevels()[2].alux().SetLeftIndent(61.2);
		template.GetLevels()[3].aeec(BulletKind.Decimal);
		template.GetLevels()[3].aeec(Alignment3.Left);
		template.GetLevels()[3].aeec(TabLeader.Nothing);
		template.GetLevels()[3].aeed(1);
		template.GetLevels()[3].aeec(0.0);
		template.GetLevels()[3].aeed(0.0);
		template.GetLevels()[3].aeec(StringTable.GetString2(1267829085));
		template.GetLevels()[3].alux().SetFirstLineIndent(-32.4);
		template.GetLevels()[3].alux().SetLeftIndent(86.4);
		template.GetLevels()[4].aeec(BulletKind.Decimal);
		template.GetLevels()[4].aeec(Alignment3.Left);
		template.GetLevels()[4].aeec(TabLeader.Nothing);
		template.GetLevels()[4].aeed(1);
		template.GetLevels()[4].aeec(0.0);
		template.GetLevels()[4].aeed(0.0);
		template.GetLevels()[4].aeec(StringTable.GetString2(1267829058));
		template.GetLevels()[4].alux().SetFirstLineIndent(-39.6);
		template.GetLevels()[4].alux().SetLeftIndent(111.6);
		template.GetLevels()[5].aeec(BulletKind.Decimal);
		template.GetLevels()[5].aeec(Alignment3.Left);
		template.GetLevels()[5].aeec(TabLeader.Nothing);
		template.GetLevels()[5].aeed(1);
		template.GetLevels()[5].aeec(0.0);
		template.GetLevels()[5].aeed(0.0);
		template.GetLevels()[5].aeec(StringTable.GetString2(1267829044));
		template.GetLevels()[5].alux().SetFirstLineIndent(-46.8);
		template.GetLevels()[5].alux().SetLeftIndent(136.8);
		template.GetLevels()[6].aeec(BulletKind.Decimal);
		template.GetLevels()[6].aeec(Alignment3.Left);
		template.GetLevels()[6].aeec(TabLeader.Nothing);
		template.GetLevels()[6].aeed(1);
		template.GetLevels()[6].aeec(0.0);
		template.GetLevels()[6].aeed(0.0);
		template.GetLevels()[6].aeec(StringTable.GetString2(1267829011));
		template.GetLevels()[6].alux().SetFirstLineIndent(-54.0);
		template.GetLevels()[6].alux().SetLeftIndent(162.0);
		template.GetLevels()[7].aeec(BulletKind.Decimal);
		template.GetLevels()[7].aeec(Alignment3.Left);
		template.GetLevels()[7].aeec(TabLeader.Nothing);
		template.GetLevels()[7].aeed(1);
		template.GetLevels()[7].aeec(0.0);
		template.GetLevels()[7].aeed(0.0);
		template.GetLevels()[7].aeec(StringTable.GetString2(1267829503));
		template.GetLevels()[7].alux().SetFirstLineIndent(-61.2);
		template.GetLevels()[7].alux().SetLeftIndent(187.2);
		template.GetLevels()[8].aeec(BulletKind.Decimal);
		template.GetLevels()[8].aeec(Alignment3.Left);
		template.GetLevels()[8].aeec(TabLeader.Nothing);
		template.GetLevels()[8].aeed(1);
		template.GetLevels()[8].aeec(0.0);
		template.GetLevels()[8].aeed(0.0);
		template.GetLevels()[8].aeec(StringTable.GetString2(1267829464));
		template.GetLevels()[8].alux().SetFirstLineIndent(-72.0);
		template.GetLevels()[8].alux().SetLeftIndent(216.0);
		ListTemplate result = template;
		return result;
	}

	private static ListTemplate CreateTemplate8()
	{
		ListTemplate template = new ListTemplate(StringTable.GetString2(1267829438));
		ListTemplate result = template;
		return result;
	}

	private static ListTemplate CreateTemplate9()
	{
		ListTemplate template = new ListTemplate(StringTable.GetString2(1267829412));
		ListTemplate result = template;
		return result;
	}

	private static ListTemplate CreateTemplate10()
	{
		ListTemplate template = new ListTemplate(StringTable.GetString2(1267829370));
		ListTemplate result = template;
		return result;
	}

	private static ListTemplate CreateTemplate11()
	{
		ListTemplate template = new ListTemplate(StringTable.GetString2(1267829350));
		ListTemplate result = template;
		return result;
	}

	private static ListTemplate CreateTemplate12()
	{
		ListTemplate template = new ListTemplate(StringTable.GetString2(1267829314));
		ListTemplate result = template;
		return result;
	}

	//
	// Methods
	//
	public ListTemplate GetParentTemplate()
	{
		// Returns null when there is no base element or when it is not a ListTemplate.
		return this.GetBaseElement() as ListTemplate;
	}

	public void SetParentTemplate(ListTemplate parent)
	{
		this.SetBaseElement(parent);
	}

	public override TemplateKind GetItemType()
	{
		return TemplateKind.List;
	}

	/// <summary>
	/// The live collection is returned, so changes made through it change this template.
	/// </summary>
	public LevelCollection GetLevels()
	{
		return this.levels;
	}

	public override bool Equals(object obj)
	{
		bool result;
		if (!(obj is ListTemplate))
		{
			result = false;
		}
		else
		{
			// Reference identity short-circuits before the level-by-level check.
			bool same = (object)this == obj;
			if (same)
			{
				result = true;
			}
			else
			{
				ListTemplate other = (ListTemplate)obj;
				int index = 0;
				// Compares levels 0 to 8 pairwise, the same indices the factory methods configure.
				// The first mismatch returns false.
				while (index < 9)
				{
					bool differs = !this.levels[index].Equals(other.levels[index]);
					if (differs)
					{
						result = false;
						return result;
					}
					index = index + 1;
				}
				// With equal levels, two templates also match if they share the same parent
				// reference, which includes both having none.
				bool sameParent = (object)this.GetParentTemplate() == (object)other.GetParentTemplate();
				if (sameParent)
				{
					result = true;
				}
				else
				{
					// This has no parent but the other has one, so they differ.
					bool noParent = this.GetParentTemplate() == null;
					if (noParent)
					{
						result = false;
					}
					else
					{
						// Recurses up the chain. If only the other template lacks a parent, the
						// parent's Equals receives null, fails the type check and returns false.
						result = this.GetParentTemplate().Equals(other.GetParentTemplate());
					}
				}
			}
		}
		return result;
	}

	internal override bool TryResolveStyle<T1>(FormatBase format, PropertyResolver<T1> resolver, out T1 value, params object[] args)
	{
		// Sets the out value before any lookup, so a false result still leaves it at its default.
		value = default(T1);
		FormatBase target;
		bool isLevel = format is ListLevel;
		if (isLevel)
		{
			// A level format is mapped to this template's level with the same index, not used
			// itself. The resolver therefore reads this template's settings for that level.
			target = this.GetLevels()[(format as ListLevel).aluv()];
		}
		else
		{
			// Any other format must have a ListLevel from tui(); otherwise the as-cast gives null
			// and calling aluv() throws NullReferenceException.
			int levelIndex = (format.tui() as ListLevel).aluv();
			ListLevel level = this.GetLevels()[levelIndex];
			// ViewSettings formats resolve against the level's aluw() object, and every other kind
			// against alux().
			if (format is ViewSettings)
			{
				target = level.aluw();
			}
			else
			{
				target = level.alux();
			}
		}

		bool found = resolver(target, out value, args);
		bool result;
		if (found)
		{
			result = true;
		}
		else
		{
			bool hasParent = this.GetParentTemplate() != null;
			if (hasParent)
			{
				// On a miss the same original format is passed up, so the parent picks its own
				// level with the same index. The chain ends with false at a template that has no
				// parent.
				result = this.GetParentTemplate().TryResolveStyle<T1>(format, resolver, out value, args);
			}
			else
			{
				result = false;
			}
		}
		return result;
	}

	internal override IChart Clone()
	{
		// The name-only constructor creates a fresh collection, which is then replaced by one
		// built from this template's levels and owned by the copy. No parent is set here;
		// DeepCopy sets it.
		ListTemplate copy = new ListTemplate(this.GetName());
		copy.levels = new LevelCollection(this.GetLevels(), copy);
		IChart result = copy;
		return result;
	}

	internal override IChart DeepCopy(CloneContext context)
	{
		IChart parent = null;
		bool hasParent = this.GetParentTemplate() != null;
		if (hasParent)
		{
			// The parent is looked up through the context before this template is cloned. If there
			// is no parent, it stays null and the copy ends up with no parent.
			parent = context.jym(this.GetParentTemplate());
		}
		IChart clone = this.Clone();
		// The clone is registered through the context before its parent is attached.
		context.jyn().alqm().adlo(clone, true);
		clone.SetBaseElement(parent);
		// Records the original-to-copy pair in the context's map.
		context.ahza()[this] = clone;
		IChart result = clone;
		return result;
	}

	internal override void Release()
	{
		// Runs the base release first, then calls the same method on every level this template
		// owns.
		base.Release();
		foreach (ListLevel level in this.levels)
		{
			level.__nc589e28db2bff07aaaeabc74();
		}
	}
}
