/*
 * Abstract base for bindings that keep an owner, an index, a layout, an encoder profile and a
 * canvas set later, leaving Render and Update to subclasses. Create is the factory: it gives the
 * Keys table to the option set, parses one option into stops, stores on the profile a new dab
 * built from its row and column counts and the stop count, and returns a tr. ParseStops reads a
 * spec of values, each with an optional plus and integer.
 */
using System;
using System.IO;

internal abstract class CellBinding : ComponentBase
{
	protected internal dec Owner;

	protected internal EncoderSpecs Profile;

	protected internal int Index;

	internal aes Layout;

	internal chm Canvas;

	/// <summary>
	/// Two rows of four option names, returned by GetKeys; the first row ends in a null entry.
	/// </summary>
	private static readonly string[][] Keys = new string[2][]
	{
		new string[4]
		{
			StringTable.GetString2(1267902339),
			StringTable.GetString2(1267899774),
			StringTable.GetString2(1267900107),
			null
		},
		new string[4]
		{
			StringTable.GetString2(1267898873),
			StringTable.GetString2(1267898859),
			StringTable.GetString2(1267898801),
			StringTable.GetString2(1267893388)
		}
	};

	public abstract void Render();

	public abstract void Update();

	public CellBinding(dec owner, int index, aes layout, EncoderSpecs profile)
		: base(owner)
	{
		Owner = owner;
		Profile = profile;
		Index = index;
		Layout = layout;
	}

	public virtual void SetCanvas(chm canvas)
	{
		Canvas = canvas;
	}

	public virtual int GetIndex()
	{
		return Index;
	}

	public static string[][] GetKeys()
	{
		return Keys;
	}

	public static CellBinding Create(dec owner, bse options, float size, aes layout, EncoderSpecs profile)
	{
		// Keys goes to the option set before any option is read; the first name of the second row
		// is the one parsed next.
		options.__n38df3a1fb27ec2e3551e35c1('A', bse.txd(Keys));
		bwe stops = ParseStops(options.__n38df3a1fb27ec2e3551e35c1(StringTable.GetString2(1267898873)), size);
		int row = profile.ike;
		int column = profile.ikf;
		int count = stops.__n22e497f0fcb2800d4d081eec();
		// Replaces any earlier dab on the profile, so the profile carries the stop count of this
		// call.
		profile.ikd = new dab(row, column, count, profile.ijr, 2, options);
		CellBinding binding = new tr(owner, stops, layout, profile, options);
		return binding;
	}

	private static bwe ParseStops(string spec, float size)
	{
		bwe stops = new bwe(size);
		ByteConverter.StreamTokenizer tokenizer = new ByteConverter.StreamTokenizer(new StringReader(spec));
		tokenizer.__nfabe36fe42aef97b0adc3a53(false);
		try
		{
			tokenizer.__n48b2b81617e97bded5ab66f3();
		}
		catch (IOException)
		{
			throw new Exception(StringTable.GetString2(1267893364));
		}
		// pending means a value is read but not yet added; afterPlus means a plus followed it and
		// an integer must come next. Example "5 3+2 7" adds (5,0), (3,2), then (7,0) at the end.
		bool afterPlus = false;
		bool pending = false;
		float value = 0f;
		while (tokenizer.ren != -1)
		{
			switch (tokenizer.ren)
			{
			case 43:
				// A plus with no pending value, or a second plus, is rejected.
				if (!pending | afterPlus)
				{
					throw new ArgumentException(StringTable.GetString2(1267893269));
				}
				afterPlus = true;
				break;
			case -3:
				try
				{
					tokenizer.__n48b2b81617e97bded5ab66f3();
				}
				catch (IOException)
				{
					throw new Exception(StringTable.GetString2(1267893364));
				}
				// A token of code -3 is accepted only when nothing follows it.
				if (tokenizer.ren != -1)
				{
					throw new ArgumentException(StringTable.GetString2(1267893699));
				}
				break;
			case -2:
				if (afterPlus)
				{
					try
					{
						stops.__n8969d45ef2fb033b2d7fc116(value, (int)tokenizer.rel);
					}
					catch (ArgumentException ex)
					{
						throw new ArgumentException(StringTable.GetString2(1267893303) + ex.Message);
					}
					pending = false;
					afterPlus = false;
				}
				else
				{
					if (pending)
					{
						try
						{
							stops.__n8969d45ef2fb033b2d7fc116(value, 0);
						}
						catch (ArgumentException ex)
						{
							throw new ArgumentException(StringTable.GetString2(1267893303) + ex.Message);
						}
					}
					value = (float)tokenizer.rel;
					pending = true;
				}
				break;
			default:
				throw new ArgumentException(StringTable.GetString2(1267893646));
			}
			try
			{
				tokenizer.__n48b2b81617e97bded5ab66f3();
			}
			catch (IOException)
			{
				throw new Exception(StringTable.GetString2(1267893364));
			}
		}
		if (afterPlus)
		{
			throw new ArgumentException(StringTable.GetString2(1267893646));
		}
		if (pending)
		{
			try
			{
				stops.__n8969d45ef2fb033b2d7fc116(value, 0);
			}
			catch (ArgumentException ex)
			{
				throw new ArgumentException(StringTable.GetString2(1267893303) + ex.Message);
			}
		}
		return stops;
	}
}
