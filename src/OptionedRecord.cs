/*
 * Base record pairing an options source with a settings expression fixed at construction, where
 * equality and hashing consider the options.
 */
using System;

internal class OptionedRecord : HashAlgorithm
{
	private readonly ConfigSource options;

	private readonly Expression2 settings;

	/// <summary>
	/// Omitting settings selects AlgorithmIds.LookupKey015.
	/// </summary>
	protected OptionedRecord(bool flag, ConfigSource options)
		: this(flag, options, AlgorithmIds.LookupKey015)
	{
	}

	protected OptionedRecord(bool flag, ConfigSource options, Expression2 settings)
		: base(flag)
	{
		this.options = options;
		this.settings = settings;
	}

	public ConfigSource GetOptions()
	{
		ConfigSource result = options;
		return result;
	}

	public Expression2 GetSettings()
	{
		Expression2 result = settings;
		return result;
	}

	public override bool Equals(object obj)
	{
		bool result;
		if (obj == this)
		{
			result = true;
		}
		else
		{
			OptionedRecord other = obj as OptionedRecord;
			result = ((other != null) ? IsEqualTo(other) : false);
		}
		return result;
	}

	protected bool IsEqualTo(OptionedRecord other)
	{
		// Options must match by object.Equals, and jyr must also accept the other record.
		bool result = object.Equals(options, other.options) && jyr(other);
		return result;
	}

	public override int GetHashCode()
	{
		// The base hash is XORed with the options hash when options are present, and settings
		// never change it.
		int num = base.GetHashCode();
		if (options != null)
		{
			num ^= options.GetHashCode();
		}
		int result = num;
		return result;
	}
}
